/*
 * Runs a three-step password reset over HTTP: request an OTP, verify it to receive a reset token,
 * then post the token with a new password. The steps share state only through the OTP service and
 * the OtpVerifications table, so they must be called in that order for the same identifier. After
 * a successful reset, the user's latest Verified OTP record is marked Used and a notification
 * email is sent.
 */
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Data;
using IdentityServerAspNetIdentity.Interface;
using IdentityServerAspNetIdentity.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace IdentityServerAspNetIdentity.Pages.Account.API
{
    public class ForgotPasswordController : Controller
    {
        private readonly IOTPServiceV1 _otpService;
        private readonly UserManager<User> _userManager;
        private readonly ApplicationDbContext _context;
        private readonly IEmailSender _emailSender;

        public ForgotPasswordController(IOTPServiceV1 otpService, UserManager<User> userManager, ApplicationDbContext context, IEmailSender emailSender)
        {
            _otpService = otpService;
            _userManager = userManager;
            _context = context;
            _emailSender = emailSender;
        }

        [HttpPost("forgot-password")]
        public async Task<IActionResult> SendOtp([FromBody] SendOtpRequest request)
        {
            // Once SendOtpAsync completes, the response is the same 200 message whatever the
            // identifier was; exceptions from the service propagate.
            await _otpService.SendOtpAsync(request.UsernameOrEmail, Constants.forgotPassword);
            return Ok(new { message = Constants.IfTheUserExistsOTPSent });
        }

        [HttpPost("verify-otp")]
        public async Task<IActionResult> VerifyOtp([FromBody] VerifyOtpRequest request)
        {
            // Both failure paths below return the same message, so a caller cannot tell a rejected
            // OTP from a failure to produce a token.
            var isValid = await _otpService.VerifyOtpAsync(request.UsernameOrEmail, request.Otp);
            if (!isValid)
            {
                return BadRequest(new { message = Constants.InvalidOrExpiredOTP });
            }

            // The token is returned to the client and must come back in
            // ResetPasswordRequest.ResetToken for the reset step.
            var resetToken = await _otpService.GenerateResetTokenAsync(request.UsernameOrEmail);
            if (string.IsNullOrEmpty(resetToken))
            {
                return BadRequest(new { message = Constants.InvalidOrExpiredOTP });
            }

            return Ok(new { resetToken });
        }

        [HttpPost("reset-password")]
        public async Task<IActionResult> ResetPassword([FromBody] ResetPasswordRequest request)
        {
            // The check runs before any lookup, so mismatched passwords are rejected without
            // touching the database.
            if (request.NewPassword != request.ConfirmPassword)
            {
                return BadRequest(new { message = Constants.passwordsDoNotMatch });
            }

            // The identifier is tried as an email first and then as a username, so an email match
            // wins if both could apply.
            var user = await _userManager.FindByEmailAsync(request.UsernameOrEmail)
                       ?? await _userManager.FindByNameAsync(request.UsernameOrEmail);
            if (user == null)
            {
                return BadRequest(new { message = Constants.userNotFound });
            }

            // Identity checks the token against this user and runs the password validators; on
            // failure the Identity errors are returned unchanged.
            var result = await _userManager.ResetPasswordAsync(user, request.ResetToken, request.NewPassword);
            if (!result.Succeeded)
            {
                return BadRequest(new { errors = result.Errors });
            }

            // Only the most recently verified record, by OtpVerifiedAt, is changed; older Verified
            // records for the same user keep their status.
            var otpRecord = await _context.OtpVerifications
                .Where(o => o.UserRef == user.Id && o.Status == Constants.Verified)
                .OrderByDescending(o => o.OtpVerifiedAt)
                .FirstOrDefaultAsync();

            // The password has already changed at this point, so an exception while saving leaves
            // the new password in place.
            if (otpRecord != null)
            {
                otpRecord.Status = Constants.Used;
                otpRecord.CTimeModified = DateTime.UtcNow;
                await _context.SaveChangesAsync();
            }
            // This runs after the password change and the record update, so a send failure throws
            // without undoing either.
            await _emailSender.SendEmailAsync(user.Email, Constants.DalriLioResetPassword, @"
                <p>Hi User,</p>
                <p>You've just changed your password.</p>
                <p>If you didn't change your password, please feel free to write back to us at support@harborstream.example</p>
                <p>Sincerely,<br/>Harbor Stream Support Team</p>");
            return Ok(new { message = Constants.PasswordResetSuccessful });
        }
    }
}
