namespace IdentityServerAspNetIdentity.Models
{
    /// <summary>
    /// One OTP sent to a user. Status runs from pending to verified to used, or to expired.
    /// </summary>
    public class OtpVerification
    {
        public int Id { get; set; }
        public int UserRef { get; set; }
        public string Otp { get; set; } = string.Empty;
        public string OtpFor { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
        public DateTime ExpiresAt { get; set; }
        public DateTime? OtpVerifiedAt { get; set; }
        public DateTime CTimeCreated { get; set; }
        public DateTime CTimeModified { get; set; }
    }
}
