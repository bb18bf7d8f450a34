/*
 * Request body pairing a user, given by e-mail or name, with a six-digit OTP.
 */
namespace IdentityServerAspNetIdentity.Models
{
    public class VerifyOtpRequest
    {
        public string UsernameOrEmail { get; set; } = string.Empty;
        public string Otp { get; set; } = string.Empty;
    }
}
