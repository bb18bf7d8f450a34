/*
 * Exercises the OTP password-reset API over HTTP: request a code, verify it for a reset token,
 * reset the password, then check the outcome in Identity, in the OtpVerifications rows and in the
 * outbox. The refusal tests cover a wrong, replaced or expired code, a mismatched confirmation, a
 * bad token, an unknown user, and the generic answer that hides whether an account exists.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using IdentityServerAspNetIdentity.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IdentityServerAspNetIdentity.Tests;

[Collection("app")]
public class PasswordResetTests(AppFactory app)
{
    private async Task<string> SendOtpAsync(string username)
    {
        var response = await app.Client().PostAsJsonAsync("/forgot-password", new { usernameOrEmail = username });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // Last picks the newest OTP mail when several went to the address, and the regex takes the
        // first standalone six-digit number in it.
        return Regex.Match(app.MailsTo($"{username}@example.com").Last(m => m.Contains("Subject: Reset Password OTP")), @"\b\d{6}\b").Value;
    }

    private Task<HttpResponseMessage> VerifyAsync(string username, string otp)
    {
        return app.Client().PostAsJsonAsync("/verify-otp", new { usernameOrEmail = username, otp });
    }

    private Task<HttpResponseMessage> ResetAsync(string username, string? resetToken, string confirmPassword = "N3w-Passw0rd")
    {
        return app.Client().PostAsJsonAsync("/reset-password", new
        {
            usernameOrEmail = username, resetToken, newPassword = "N3w-Passw0rd", confirmPassword
        });
    }

    [Fact]
    public async Task PasswordReset_ByMailedOtp_ChangesThePassword()
    {
        await app.RegisterAsync(AppFactory.NewUser("otp-ann", 301));
        var otp = await SendOtpAsync("otp-ann");

        // The code was requested by user name and is verified by e-mail address, so both lookups
        // must reach the same user.
        var verified = await VerifyAsync("otp-ann@example.com", otp);
        Assert.Equal(HttpStatusCode.OK, verified.StatusCode);
        var resetToken = JsonDocument.Parse(await verified.Content.ReadAsStringAsync()).RootElement.GetProperty("resetToken").GetString();
        var reset = await ResetAsync("otp-ann", resetToken);

        Assert.Equal(HttpStatusCode.OK, reset.StatusCode);
        using var scope = app.Services.CreateScope();
        var userManager = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
        var user = await userManager.FindByNameAsync("otp-ann");
        Assert.True(await userManager.CheckPasswordAsync(user!, "N3w-Passw0rd"));
        // Single also proves that one request made exactly one row; after the reset, that row is
        // expected in the 'used' state with its verification time kept.
        var row = await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().OtpVerifications.SingleAsync(o => o.UserRef == user!.Id);
        Assert.Equal(("used", otp), (row.Status, row.Otp));
        Assert.NotNull(row.OtpVerifiedAt);
        Assert.Contains(app.MailsTo("otp-ann@example.com"), m => m.Contains("Subject: Harbor Stream Reset Password"));
    }

    [Fact]
    public async Task Otp_IsRefusedWhenWrongReplacedOrExpired()
    {
        await app.RegisterAsync(AppFactory.NewUser("otp-bob", 302));
        // After two sends, the first row must have been expired by the second, leaving exactly one
        // pending.
        await SendOtpAsync("otp-bob");
        await SendOtpAsync("otp-bob");
        using var scope = app.Services.CreateScope();
        var user = await scope.ServiceProvider.GetRequiredService<UserManager<User>>().FindByNameAsync("otp-bob");
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        // Ordered by Id, which is insertion order, so rows[1] is the newer code.
        var rows = await context.OtpVerifications.Where(o => o.UserRef == user!.Id).OrderBy(o => o.Id).ToListAsync();
        Assert.Equal(["expired", "pending"], rows.Select(o => o.Status));
        var otp = rows[1].Otp;

        // Adding one modulo 1000000 always gives a different six-digit code, for example 999999
        // becomes 000000; a miss finds no pending row and changes nothing.
        Assert.Equal(HttpStatusCode.BadRequest, (await VerifyAsync("otp-bob", $"{(int.Parse(otp) + 1) % 1000000:D6}")).StatusCode);

        // Backdates the row through the test's own context to reach the expired branch without
        // waiting ten minutes.
        rows[1].ExpiresAt = DateTime.UtcNow.AddMinutes(-1);
        await context.SaveChangesAsync();
        var expired = await VerifyAsync("otp-bob", otp);
        Assert.Equal(HttpStatusCode.BadRequest, expired.StatusCode);
        Assert.Contains("Invalid or expired OTP.", await expired.Content.ReadAsStringAsync());
        // The app changed the row in its own request's context, so this tracked copy is stale
        // until reloaded.
        await context.Entry(rows[1]).ReloadAsync();
        Assert.Equal("expired", rows[1].Status);
    }

    [Fact]
    public async Task PasswordReset_Refusals()
    {
        // 'otp-cy' is not registered yet and still gets the mismatch answer, so the confirmation
        // is checked before the user is looked up.
        var mismatch = await ResetAsync("otp-cy", "x", "Other-Passw0rd");
        Assert.Equal(HttpStatusCode.BadRequest, mismatch.StatusCode);
        Assert.Contains("Passwords do not match.", await mismatch.Content.ReadAsStringAsync());

        await app.RegisterAsync(AppFactory.NewUser("otp-cy", 303));
        var badToken = await ResetAsync("otp-cy", "x");
        Assert.Equal(HttpStatusCode.BadRequest, badToken.StatusCode);
        Assert.Contains("Invalid token.", await badToken.Content.ReadAsStringAsync());

        var unknown = await ResetAsync("nobody", "x");
        Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
        Assert.Contains("User not found.", await unknown.Content.ReadAsStringAsync());

        // An unknown user still gets 200 and the generic message, and no mail is written.
        var forgot = await app.Client().PostAsJsonAsync("/forgot-password", new { usernameOrEmail = "nobody@example.com" });
        Assert.Equal(HttpStatusCode.OK, forgot.StatusCode);
        Assert.Contains("If the user exists, an OTP has been sent.", await forgot.Content.ReadAsStringAsync());
        Assert.Empty(app.MailsTo("nobody@example.com"));
    }
}
