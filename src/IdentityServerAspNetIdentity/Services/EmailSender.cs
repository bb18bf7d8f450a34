/*
 * Turns a recipient, subject and HTML body into one Simple Email Service send request. It hands
 * back the service's task unawaited, so send failures surface at the caller's await. LoginModel
 * and OTPServiceV1 both reach it through IEmailSender.
 */
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Interface;

namespace IdentityServerAspNetIdentity.Services
{
    /// <summary>
    /// Sends HTML mail through Simple Email Service from the awsSes sender address.
    /// </summary>
    public class EmailSender : IEmailSender
    {
        /// <summary>
        /// Built with no arguments, so region and credentials come from the SDK's default lookup;
        /// there is one client per EmailSender, which Program registers per request.
        /// </summary>
        private readonly AmazonSimpleEmailServiceClient _client = new();
        private readonly ServiceConfiguration _serviceConfiguration;

        public EmailSender(ServiceConfiguration serviceConfiguration)
        {
            _serviceConfiguration = serviceConfiguration;
        }

        public Task<SendEmailResponse> SendEmailAsync(string toEmail, string subject, string htmlMessage)
        {
            // One recipient per call and an HTML part only, with no plain-text alternative.
            return _client.SendEmailAsync(new SendEmailRequest
            {
                Source = _serviceConfiguration.awsSes.SenderEmail,
                Destination = new Destination { ToAddresses = new List<string> { toEmail } },
                Message = new Message
                {
                    Subject = new Content { Data = subject },
                    Body = new Body { Html = new Content { Data = htmlMessage } }
                }
            });
        }
    }
}
