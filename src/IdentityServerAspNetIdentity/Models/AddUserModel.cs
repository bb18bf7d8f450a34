/*
 * Describes a user account to be created, with DataAnnotations attributes that model validation
 * checks when an instance is bound from a request. Two layers of "required" are in play: the C#
 * `required` modifier makes object initializers set a property at compile time, while [Required]
 * is checked at runtime validation. Optional text fields start as string.Empty, and unannotated
 * reference-typed members start as null.
 */
using System.ComponentModel.DataAnnotations;

namespace IdentityServerAspNetIdentity.Models
{
    public class AddUserModel
    {
        /// <summary>
        /// [Required] rejects null, empty and whitespace-only strings by default, and
        /// StringLength(50) caps the length, so a 51-character username fails validation.
        /// </summary>
        [Required(ErrorMessage = "Please enter Username")]
        [StringLength(50)]
        public required string Username
        {
            get; set;
        }
        /// <summary>
        /// Has no attribute and no initializer, so it stays null unless a caller assigns it.
        /// </summary>
        public string NormalizedUserName
        {
            get; set;
        }
        [Required(ErrorMessage = "Please enter FirstName")]
        [StringLength(50)]
        public required string FirstName
        {
            get; set;
        }
        [Required(ErrorMessage = "Please enter LastName")]
        [StringLength(50)]
        public required string LastName
        {
            get; set;
        }
        /// <summary>
        /// EmailAddress treats null as valid, so presence is enforced only by [Required];
        /// StringLength caps the address at 256 characters.
        /// </summary>
        [Required(ErrorMessage = "Please enter Email")]
        [EmailAddress(ErrorMessage = "Please enter valid Email")]
        [StringLength(256)]
        public required string Email
        {
            get; set;
        }
        /// <summary>
        /// Has no initializer, so the list is null rather than empty when it is not supplied.
        /// </summary>
        public List<int> SourceSystemId
        {
            get; set;
        }
        [Required(ErrorMessage = "Please enter LoginMethod")]
        [StringLength(100)]
        public required string LoginMethod
        {
            get; set;
        }
        /// <summary>
        /// A non-nullable bool always holds a value and defaults to false when omitted from input.
        /// </summary>
        [Required(ErrorMessage = "TwoFactorEnabled required")]
        public bool TwoFactorAuthentication
        {
            get; set;
        }
        [StringLength(100)]
        public string UserType
        {
            get; set;
        }
        /// <summary>
        /// This and the other optional strings default to string.Empty, so they are never null
        /// unless explicitly set to null.
        /// </summary>
        public string Skype
        {
            get; set;
        } = string.Empty;
        public string Yahoo
        {
            get; set;
        } = string.Empty;
        public string Msn
        {
            get; set;
        } = string.Empty;
        public string Phone2
        {
            get; set;
        } = string.Empty;
        public string UserDomain
        {
            get; set;
        } = string.Empty;
        public string MiddleName
        {
            get; set;
        } = string.Empty;
        public string Organization
        {
            get; set;
        } = string.Empty;
        public string Crewid
        {
            get; set;
        } = string.Empty;
        public string AvatarUrl
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// Channel, Tenant, UserId, Deleted and Suspended carry only the `required` modifier and no
        /// validation attributes, so their contents are not range- or length-checked here.
        /// </summary>
        public required string Channel
        {
            get; set;
        }
        public required string Tenant
        {
            get; set;
        }
        public required int UserId
        {
            get; set;
        }
        public required int Deleted
        {
            get; set;
        }
        public required int Suspended
        {
            get; set;
        }
        /// <summary>
        /// Like SourceSystemId, this list is null unless assigned.
        /// </summary>
        public List<int> RoleId
        {
            get; set;
        }
        /// <summary>
        /// FirstAccess, CurrentLogin and DeletedOn are non-nullable and default to
        /// DateTime.MinValue; LastAccess, LastLogin and DateOfBirth are nullable and default to
        /// null.
        /// </summary>
        public DateTime FirstAccess
        {
            get; set;
        }
        public DateTime? LastAccess
        {
            get; set;
        }
        public string UserGroupRoleRef
        {
            get; set;
        }
        public DateTime? LastLogin
        {
            get; set;
        }
        public DateTime CurrentLogin
        {
            get; set;
        }
        /// <summary>
        /// AccessLevel and UserAccessType default to 0 when not set.
        /// </summary>
        public int AccessLevel
        {
            get; set;
        }
        public string ManagerId
        {
            get; set;
        }
        public string Division
        {
            get; set;
        }
        public bool AccountDeletionRequested
        {
            get; set;
        }
        public DateTime DeletedOn
        {
            get; set;
        }
        public string Rank
        {
            get; set;
        }
        public bool IsCrewidVarified
        {
            get; set;
        }
        public DateTime? DateOfBirth
        {
            get; set;
        }
        public int UserAccessType
        {
            get; set;
        }
        public bool CanAccessVIN
        {
            get; set;
        }
        public bool CanAccessMentor
        {
            get; set;
        }
    }
}
