/*
 * Request body naming the user, by e-mail or user name, who should get an OTP mail.
 */
namespace IdentityServerAspNetIdentity.Models
{
    public class SendOtpRequest
    {
        public string UsernameOrEmail { get; set; } = string.Empty;
    }
}
