/*
 * Contract for sending and verifying one-time passwords by username or email, and for generating
 * reset tokens.
 */
namespace IdentityServerAspNetIdentity.Interface
{
    public interface IOTPServiceV1{
        Task SendOtpAsync(string usernameOrEmail, string OTPFor);
        Task<bool> VerifyOtpAsync(string usernameOrEmail, string otp);
        Task<string> GenerateResetTokenAsync(string usernameOrEmail);
    }
}
