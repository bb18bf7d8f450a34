namespace IdentityServerAspNetIdentity.Configuration
{
    /// <summary>
    /// The settings classes of ServiceConfiguration. Those that no code reads stay empty.
    /// </summary>
    public class GalmetecUrl
    {
    }

    public class SpaClient
    {
    }

    public class EmailAuth
    {
    }

    public class SMSAuth
    {
    }

    public class GoogleAccountAuth
    {
    }

    public class MicrosoftAccountAuth
    {
    }

    public class AesConstants
    {
    }

    /// <summary>
    /// What the Bearer scheme validates: the token's issuer, its audience and the key that signs it.
    /// </summary>
    public class JwtAuth
    {
        public string Issuer { get; set; } = string.Empty;
        public string Audience { get; set; } = string.Empty;
        public string SecretKey { get; set; } = string.Empty;
    }

    public class AwsSes
    {
        public string SenderEmail { get; set; } = string.Empty;
    }
}
