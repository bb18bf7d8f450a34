/*
 * Contract for sending HTML email asynchronously, returning the Amazon SES send response.
 */
using Amazon.SimpleEmail.Model;

namespace IdentityServerAspNetIdentity.Interface
{
    public  interface IEmailSender
    {
        Task<SendEmailResponse> SendEmailAsync(string toEmail, string subject, string htmlMessage);
    }
}
