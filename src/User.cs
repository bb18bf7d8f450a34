/*
 * Stores one user account: IdentityUser<int> supplies the int key and standard login fields, and
 * this class adds profile, contact, status, login-time and access properties.
 */
using System;
using Microsoft.AspNetCore.Identity;

public class User : IdentityUser<int>
{
    // Custom properties
    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string SourceSystems { get; set; }

    public string LoginMethod { get; set; }

    public bool Enabled { get; set; }

    public string LanguageISOCode { get; set; }

    public string UserType { get; set; }

    public string ProfileImageURL { get; set; }

    /// <summary>
    /// The required modifier makes any object initializer that omits Channel or Tenant fail to
    /// compile.
    /// </summary>
    public required string Channel { get; set; }

    public required string Tenant { get; set; }

    /// <summary>
    /// A second int, separate from the inherited Id key; nothing here links the two.
    /// </summary>
    public int UserId { get; set; }

    /// <summary>
    /// Deleted and Suspended are ints, not bools, so any integer is accepted here.
    /// </summary>
    public int Deleted { get; set; }

    public int Suspended { get; set; }

    public DateTime FirstAccess { get; set; }

    public DateTime? LastAccess { get; set; }

    public string UserGroupRoleRef { get; set; }

    public DateTime? LastLogin { get; set; }

    public DateTime CurrentLogin { get; set; }

    public int AccessLevel { get; set; }

    public string ManagerId { get; set; }

    public string Division { get; set; }

    /// <summary>
    /// These contact strings start as empty, while string properties without an initializer start
    /// as null.
    /// </summary>
    public string Skype { get; set; } = string.Empty;

    public string Yahoo { get; set; } = string.Empty;

    public string Msn { get; set; } = string.Empty;

    public string Phone2 { get; set; } = string.Empty;

    public string UserDomain { get; set; } = string.Empty;

    public string MiddleName { get; set; } = string.Empty;

    public string Organization { get; set; } = string.Empty;

    public bool AccountDeletionRequested { get; set; }

    /// <summary>
    /// Not nullable, so an unset value reads as DateTime.MinValue.
    /// </summary>
    public DateTime DeletedOn { get; set; }

    public string Rank { get; set; }

    public string Crewid { get; set; }

    public bool IsCrewidVarified { get; set; }

    public DateTime? DateOfBirth { get; set; }

    public int UserAccessType { get; set; }

    public bool CanAccessVIN { get; set; }

    public bool CanAccessMentor { get; set; }
}
