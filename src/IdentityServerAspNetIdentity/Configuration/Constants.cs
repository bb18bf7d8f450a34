/*
 * Holds fixed strings in one class: short lowercase snake_case tokens naming sign-in actions,
 * user-facing result messages, single-word status values, and subject lines plus an HTML body for
 * password-reset emails.
 */
namespace IdentityServerAspNetIdentity.Configuration
{
    public class Constants
    {
        /// <summary>
        /// Because these are const, each assembly that uses them gets the literal compiled in, so a
        /// changed value here takes effect there only after that assembly is rebuilt.
        /// </summary>
        public const string LoginWithEmail = "login_with_email";
        public const string LoginWithSMS = "login_with_sms";
        public const string verifyOTP = "verify_otp";
        public const string login = "login";
        public const string cancel = "cancel";
        public const string loginWithGoogle = "login_with_google";
        public const string loginWithMicrosoft = "login_with_microsoft";

        public const string passwordsDoNotMatch = "Passwords do not match.";
        public const string userNotFound = "User not found.";
        public const string userNameAlreadyExists = "UserName already exists.";
        public const string userIdAlreadyExists = "UserId already exists.";
        public const string userCreatedSuccessfully = "User created successfully.";
        /// <summary>
        /// The text does not say whether an account was found.
        /// </summary>
        public const string IfTheUserExistsOTPSent = "If the user exists, an OTP has been sent.";
        public const string InvalidOrExpiredOTP = "Invalid or expired OTP.";
        /// <summary>
        /// Verified, Used, Expired and Pending are single lowercase words rather than sentences.
        /// </summary>
        public const string Verified = "verified";
        public const string Used = "used";
        public const string PasswordResetSuccessful = "Password reset successful.";
        /// <summary>
        /// Verbatim string holding an HTML fragment; its line breaks and leading spaces are part of
        /// the value.
        /// </summary>
        public const string PasswordResetSuccessfulEmailBody = @"
                <p>Hi User,</p>
                <p>You've just changed your password.</p>
                <p>f you didn't change your password, please feel free to write back to us at support@harborstream.example</p>
                <p>Sincerely,<br/>Harbor Stream Support Team</p>";
        public const string DalriLioResetPassword = "Harbor Stream Reset Password";
        public const string ResetPasswordOTP = "Reset Password OTP";
        public const string Expired = "expired";
        public const string Pending = "pending";
        public const string forgotPassword = "Forgot Password";
        public const string OTPSentToYourEmail = "An OTP has been sent to your email.";

    }
}
