// Stand-in for the AWS Simple Email Service client (AWSSDK.SimpleEmail is not served): it holds only
// the members that this project calls. Each message is delivered as a file into an outbox folder,
// taken from the SES_OUTBOX environment variable, else "outbox" under the working directory.
namespace Amazon.SimpleEmail
{
    using Amazon.SimpleEmail.Model;

    public class AmazonSimpleEmailServiceClient
    {
        public async Task<SendEmailResponse> SendEmailAsync(SendEmailRequest request, CancellationToken cancellationToken = default)
        {
            var outbox = Environment.GetEnvironmentVariable("SES_OUTBOX") ?? "outbox";
            Directory.CreateDirectory(outbox);
            var messageId = Guid.NewGuid().ToString();
            var text = $"From: {request.Source}\nTo: {string.Join(", ", request.Destination.ToAddresses)}\n" +
                       $"Subject: {request.Message.Subject.Data}\n\n{request.Message.Body.Html.Data}\n";
            await File.WriteAllTextAsync(Path.Combine(outbox, messageId + ".eml"), text, cancellationToken);
            return new SendEmailResponse { MessageId = messageId };
        }
    }
}

namespace Amazon.SimpleEmail.Model
{
    public class SendEmailRequest
    {
        public string Source { get; set; } = string.Empty;
        public Destination Destination { get; set; } = new();
        public Message Message { get; set; } = new();
    }

    public class Destination
    {
        public List<string> ToAddresses { get; set; } = new();
    }

    public class Message
    {
        public Content Subject { get; set; } = new();
        public Body Body { get; set; } = new();
    }

    public class Body
    {
        public Content Html { get; set; } = new();
    }

    public class Content
    {
        public string Data { get; set; } = string.Empty;
    }

    public class SendEmailResponse
    {
        public string MessageId { get; set; } = string.Empty;
    }
}
