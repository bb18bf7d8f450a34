/*
 * Carries the data for creating a user on behalf of a client. Its DataAnnotations attributes let
 * model validation reject missing, overlong or out-of-range values. Separately, the C# required
 * modifier forces object initializers to set the marked members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IdentityServerAspNetIdentity.Models
{
    public class AddUserModelForClient
    {
        [Required(ErrorMessage = "Username is required")]
        public required string Username { get; set; }

        [Required(ErrorMessage = "Password is required")]
        public required string Password { get; set; }

        [Required(ErrorMessage = "FirstName is required")]
        [StringLength(50)]
        public required string FirstName { get; set; }

        [Required(ErrorMessage = "LastName is required")]
        [StringLength(50)]
        public required string LastName { get; set; }

        /// <summary>
        /// Crewid is optional and defaults to an empty string; only its length, at most 255
        /// characters, is checked.
        /// </summary>
        [StringLength(255, ErrorMessage = "Email cannot exceed 255 characters")]
        public string Crewid { get; set; } = string.Empty;
        [Required(ErrorMessage = "Email is required")]
        public required string Email { get; set; }

        public required bool EmailConfirmed { get; set; }

        public string Skype { get; set; } = string.Empty;

        public string Yahoo { get; set; } = string.Empty;

        public string Msn { get; set; } = string.Empty;

        public string Phone2 { get; set; } = string.Empty;

        public string UserDomain { get; set; } = string.Empty;

        /// <summary>
        /// Besides being present, LoginMethod must be at most 100 characters.
        /// </summary>
        [Required(ErrorMessage = "LoginMethod is required")]
        [StringLength(100)]
        public required string LoginMethod { get; set; }

        [StringLength(100)]
        public string? UserType { get; set; }

        public string MiddleName { get; set; } = string.Empty;

        /// <summary>
        /// Channel and Tenant must be set in an initializer but carry no validation attribute, so
        /// an empty string passes validation.
        /// </summary>
        public required string Channel { get; set; }

        public required string Tenant { get; set; }

        /// <summary>
        /// UserId must be at least 1; 0 or any negative value fails the Range check.
        /// </summary>
        [Required(ErrorMessage = "UserId is required")]
        [Range(1, int.MaxValue, ErrorMessage = "UserId must be a positive integer")]
        public required int UserId { get; set; }

        /// <summary>
        /// Range bounds are inclusive, so 0, 1 and 2 pass and 3 or -1 fails; Suspended follows the
        /// same rule.
        /// </summary>
        [Range(0, 2, ErrorMessage = "Deleted must be a integer with range 0-2")]
        public required int Deleted { get; set; }

        [Range(0, 2, ErrorMessage = "Suspended must be integer with range 0-2")]
        public required int Suspended { get; set; }

        /// <summary>
        /// Stays null when no role ids are supplied.
        /// </summary>
        public List<int>? RoleId { get; set; }

        public string? UserGroupRoleRef { get; set; }

        public int AccessLevel { get; set; }

        public string Organization { get; set; } = string.Empty;

        public string? ManagerId { get; set; }

        public string? Division { get; set; }

        public bool AccountDeletionRequested { get; set; }

        /// <summary>
        /// When not set, DeletedOn holds DateTime.MinValue because it is non-nullable, whereas
        /// DateOfBirth stays null.
        /// </summary>
        public DateTime DeletedOn { get; set; }

        public string? Rank { get; set; }

        public bool IsCrewidVarified { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public int UserAccessType { get; set; }
        public bool CanAccessVIN { get; set; }

        public bool CanAccessMentor { get; set; }
    }
}
