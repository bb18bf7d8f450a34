/*
 * Backs client registration in four steps: two uniqueness checks, a User built field by field from
 * AddUserModelForClient, creation through Identity with the given password, and role assignment by
 * id. The result tuple carries a success flag and a message for the caller; its data is a small
 * anonymous summary of the new user on success and null on every refusal.
 */
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Interface;
using IdentityServerAspNetIdentity.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace IdentityServerAspNetIdentity.Services
{
    /// <summary>
    /// Registers users for clients: the user name and the UserId must both be new.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly UserManager<User> _userManager;
        private readonly RoleManager<IdentityRole<int>> _roleManager;

        public UserService(UserManager<User> userManager, RoleManager<IdentityRole<int>> roleManager)
        {
            _userManager = userManager;
            _roleManager = roleManager;
        }

        public async Task<(bool IsSuccess, string Message, object? ResponseData)> UserRegistrationAsync(AddUserModelForClient model)
        {
            // UserId is the client's own number, separate from the Identity key Id. It is checked
            // before the name, so a request that clashes on both reports the UserId.
            if (await _userManager.Users.AnyAsync(u => u.UserId == model.UserId))
            {
                return (false, Constants.userIdAlreadyExists, null);
            }
            if (await _userManager.FindByNameAsync(model.Username) != null)
            {
                return (false, Constants.userNameAlreadyExists, null);
            }

            // Fields are copied as given, with no checks of their own here; only Identity's user
            // and password rules run, inside CreateAsync.
            var user = new User
            {
                UserName = model.Username,
                Email = model.Email,
                EmailConfirmed = model.EmailConfirmed,
                FirstName = model.FirstName,
                MiddleName = model.MiddleName,
                LastName = model.LastName,
                Crewid = model.Crewid,
                IsCrewidVarified = model.IsCrewidVarified,
                Skype = model.Skype,
                Yahoo = model.Yahoo,
                Msn = model.Msn,
                Phone2 = model.Phone2,
                UserDomain = model.UserDomain,
                LoginMethod = model.LoginMethod,
                UserType = model.UserType,
                Channel = model.Channel,
                Tenant = model.Tenant,
                UserId = model.UserId,
                Deleted = model.Deleted,
                Suspended = model.Suspended,
                UserGroupRoleRef = model.UserGroupRoleRef,
                AccessLevel = model.AccessLevel,
                Organization = model.Organization,
                ManagerId = model.ManagerId,
                Division = model.Division,
                AccountDeletionRequested = model.AccountDeletionRequested,
                DeletedOn = model.DeletedOn,
                Rank = model.Rank,
                DateOfBirth = model.DateOfBirth,
                UserAccessType = model.UserAccessType,
                CanAccessVIN = model.CanAccessVIN,
                CanAccessMentor = model.CanAccessMentor
            };
            // CreateAsync hashes the password and runs Identity's validators before storing, so on
            // failure no user is stored.
            var result = await _userManager.CreateAsync(user, model.Password);
            if (!result.Succeeded)
            {
                // All of Identity's error descriptions joined with spaces, for example 'Passwords
                // must be at least 6 characters.' for a short password.
                return (false, string.Join(" ", result.Errors.Select(e => e.Description)), null);
            }

            // Roles are looked up by id only after the user exists. A null list means no roles,
            // and ids with no role, like 9999 in the tests, are dropped without an error.
            var roleIds = model.RoleId ?? new List<int>();
            var roles = await _roleManager.Roles.Where(r => roleIds.Contains(r.Id)).Select(r => r.Name!).ToListAsync();
            if (roles.Count > 0)
            {
                await _userManager.AddToRolesAsync(user, roles);
            }

            // Id is the Identity key, while UserId echoes the client's number, for example userId
            // 201 in the tests.
            return (true, Constants.userCreatedSuccessfully, new { user.Id, user.UserName, user.Email, user.UserId });
        }
    }
}
