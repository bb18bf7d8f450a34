/*
 * Backs the forgot-password flow. SendOtpAsync retires the user's pending rows and stores a fresh
 * code before mailing it, and VerifyOtpAsync turns the matching pending row into Verified or
 * Expired. GenerateResetTokenAsync issues an Identity reset token. All three resolve the user
 * through FindUserAsync, so either an e-mail or a user name works. The OtpVerifications rows are
 * the only shared state, and this class moves Status only away from Pending.
 */
using System.Security.Cryptography;
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Data;
using IdentityServerAspNetIdentity.Interface;
using IdentityServerAspNetIdentity.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace IdentityServerAspNetIdentity.Services
{
    /// <summary>
    /// Mails a 6-digit OTP that is valid for 10 minutes. A user has at most one pending OTP: a new
    /// one expires the older ones.
    /// </summary>
    public class OTPServiceV1 : IOTPServiceV1
    {
        private readonly UserManager<User> _userManager;
        private readonly ApplicationDbContext _context;
        private readonly IEmailSender _emailSender;

        public OTPServiceV1(UserManager<User> userManager, ApplicationDbContext context, IEmailSender emailSender)
        {
            _userManager = userManager;
            _context = context;
            _emailSender = emailSender;
        }

        public async Task SendOtpAsync(string usernameOrEmail, string OTPFor)
        {
            var user = await FindUserAsync(usernameOrEmail);
            if (user == null)
            {
                // Unknown users get no row and no mail, and the caller sees no difference from
                // success.
                return;
            }

            var now = DateTime.UtcNow;
            // Retiring every pending row, not just the newest, keeps the at-most-one-pending rule
            // even if earlier rows piled up.
            var pendingRecords = await _context.OtpVerifications
                .Where(o => o.UserRef == user.Id && o.Status == Constants.Pending)
                .ToListAsync();
            foreach (var pending in pendingRecords)
            {
                pending.Status = Constants.Expired;
                pending.CTimeModified = now;
            }

            // GetInt32 draws 0 to 999999 from a cryptographic generator. D6 left-pads, so 4217
            // becomes 004217 and every code has six digits.
            var otp = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
            _context.OtpVerifications.Add(new OtpVerification
            {
                UserRef = user.Id,
                Otp = otp,
                OtpFor = OTPFor,
                Status = Constants.Pending,
                ExpiresAt = now.AddMinutes(10),
                CTimeCreated = now,
                CTimeModified = now
            });
            // One SaveChanges commits the retirements and the new row together. The mail goes out
            // only afterwards, so a send failure leaves the new code stored and pending.
            await _context.SaveChangesAsync();
            await _emailSender.SendEmailAsync(user.Email!, Constants.ResetPasswordOTP,
                $"<p>Your OTP is {otp}. It expires in 10 minutes.</p>");
        }

        public async Task<bool> VerifyOtpAsync(string usernameOrEmail, string otp)
        {
            var user = await FindUserAsync(usernameOrEmail);
            if (user == null)
            {
                return false;
            }

            // The string must match exactly and only Pending rows count, so a retired or already
            // verified code finds nothing and leaves the database untouched.
            var record = await _context.OtpVerifications
                .FirstOrDefaultAsync(o => o.UserRef == user.Id && o.Status == Constants.Pending && o.Otp == otp);
            if (record == null)
            {
                return false;
            }

            var now = DateTime.UtcNow;
            record.CTimeModified = now;
            // A late but correct code is marked Expired and saved, so it cannot be tried again; a
            // code checked exactly at ExpiresAt still passes.
            if (record.ExpiresAt < now)
            {
                record.Status = Constants.Expired;
            }
            else
            {
                record.Status = Constants.Verified;
                record.OtpVerifiedAt = now;
            }
            await _context.SaveChangesAsync();
            return record.Status == Constants.Verified;
        }

        public async Task<string> GenerateResetTokenAsync(string usernameOrEmail)
        {
            var user = await FindUserAsync(usernameOrEmail);
            // Unknown users get an empty string, not null.
            return user == null ? string.Empty : await _userManager.GeneratePasswordResetTokenAsync(user);
        }

        private async Task<User?> FindUserAsync(string usernameOrEmail)
        {
            // E-mail is tried first, so input that is one user's e-mail and another user's name
            // resolves to the e-mail owner.
            return await _userManager.FindByEmailAsync(usernameOrEmail)
                   ?? await _userManager.FindByNameAsync(usernameOrEmail);
        }
    }
}
