/*
 * JSON body for a password reset that uses the token from OTP verification; both password fields
 * must match.
 */
namespace IdentityServerAspNetIdentity.Models
{
    public class ResetPasswordRequest
    {
        public string UsernameOrEmail { get; set; } = string.Empty;
        public string ResetToken { get; set; } = string.Empty;
        public string NewPassword { get; set; } = string.Empty;
        public string ConfirmPassword { get; set; } = string.Empty;
    }
}
