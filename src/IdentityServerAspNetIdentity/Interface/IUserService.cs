/*
 * Contract for registering a client user, returning success, a message and optional response data.
 */
using IdentityServerAspNetIdentity.Models;

namespace IdentityServerAspNetIdentity.Interface
{  
    public interface IUserService
    {
        public Task<(bool IsSuccess, string Message, object? ResponseData)> UserRegistrationAsync(AddUserModelForClient model);
    }
}
