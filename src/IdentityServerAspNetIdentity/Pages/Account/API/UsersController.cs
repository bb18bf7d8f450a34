/*
 * Exposes a bearer-authenticated endpoint that registers a user through IUserService and turns the
 * service's result tuple into an HTTP response.
 */
using IdentityServerAspNetIdentity.Interface;
using IdentityServerAspNetIdentity.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
namespace IdentityServerAspNetIdentity.Pages.Account.API
{
    /// <summary>
    /// The Bearer scheme applies to every action in this controller, so unauthenticated calls never
    /// reach AddUser.
    /// </summary>
    [Authorize(AuthenticationSchemes = "Bearer")]
    [ApiController]
    [Route("account/api")]
    public class UsersController : ControllerBase
    {
        private readonly IUserService _userService;
        public UsersController(IUserService userService)
        {
            _userService = userService;
        }

        [Authorize]
        [HttpPost("user-registration")]
        public async Task<IActionResult> AddUser([FromBody] AddUserModelForClient addUserModelForClient)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);
            var (isSuccess, message, data) = await _userService.UserRegistrationAsync(addUserModelForClient);
            if (!isSuccess)
            {
                // Failures are classified by message text: a message containing "UserId already
                // exists" yields 409, while any other message, including null, yields 400.
                if (message?.Contains("UserId already exists") == true)
                    return Conflict(new { message });

                return BadRequest(new { message });
            }

            // On success, the service's data object is wrapped alongside success = true.
            return Ok(new { success = true, data });
        }
    }
}
