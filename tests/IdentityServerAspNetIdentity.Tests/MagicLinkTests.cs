/*
 * Drives the magic-link login end to end over HTTP: posts the Razor form, pulls the link out of
 * the outbox mail and opens it with fresh clients. It checks one-time use, the uniform redirect
 * for unknown addresses, validation of an empty address and the narrowing of an off-site return
 * URL.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace IdentityServerAspNetIdentity.Tests;

[Collection("app")]
public class MagicLinkTests(AppFactory app)
{
    private static async Task<HttpResponseMessage> PostLoginAsync(HttpClient client, string email, string returnUrl)
    {
        // The GET yields the antiforgery token and its cookie, and the same client must then post,
        // since Razor Pages reject a POST without both.
        var form = await client.GetStringAsync("/Account/Login");
        Assert.Contains("value=\"login_with_email\"", form);
        var antiforgery = Regex.Match(form, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        return await client.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__RequestVerificationToken"] = antiforgery, ["Email"] = email, ["ReturnUrl"] = returnUrl
        }));
    }

    private string LinkMailedTo(string email)
    {
        // Single fails on zero or several mails, so each test uses a new address. HtmlDecode
        // undoes entity escaping in the href, and PathAndQuery drops the host for the test server.
        var link = Regex.Match(app.MailsTo(email).Single(), "href=\"([^\"]+)\"").Groups[1].Value;
        return new Uri(WebUtility.HtmlDecode(link)).PathAndQuery;
    }

    [Fact]
    public async Task MagicLink_SignsTheUserInOnce()
    {
        await app.RegisterAsync(AppFactory.NewUser("magic-ann", 401));
        var client = app.Client();

        var posted = await PostLoginAsync(client, "magic-ann@example.com", "/Account/CheckYourEmail");
        Assert.Equal("/Account/CheckYourEmail", posted.Headers.Location?.OriginalString);

        var link = LinkMailedTo("magic-ann@example.com");
        // A fresh client holds no cookie, so the sign-in comes from the link alone.
        var first = await app.Client().GetAsync(link);
        Assert.Equal(HttpStatusCode.Redirect, first.StatusCode);
        Assert.Equal("/Account/CheckYourEmail", first.Headers.Location?.OriginalString);
        Assert.Contains(first.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Identity.Application="));

        // The first visit renewed the security stamp, so the same token now fails and the page
        // redirects to AccessDenied.
        var second = await app.Client().GetAsync(link);
        Assert.Equal("/Account/AccessDenied", second.Headers.Location?.OriginalString);
    }

    [Fact]
    public async Task Login_Refusals()
    {
        // An empty address fails the Required check, so the form is re-rendered with 200 instead
        // of a redirect.
        var empty = await PostLoginAsync(app.Client(), "", "/");
        Assert.Equal(HttpStatusCode.OK, empty.StatusCode);
        Assert.Contains("The Email field is required.", await empty.Content.ReadAsStringAsync());

        var unknown = await PostLoginAsync(app.Client(), "nobody-magic@example.com", "/");
        Assert.Equal("/Account/CheckYourEmail", unknown.Headers.Location?.OriginalString);
        Assert.Empty(app.MailsTo("nobody-magic@example.com"));

        await app.RegisterAsync(AppFactory.NewUser("magic-bob", 402));
        // The off-site return URL was replaced by '/' when the link was built, so opening the link
        // lands on the root.
        await PostLoginAsync(app.Client(), "magic-bob@example.com", "https://elsewhere.example/");
        var opened = await app.Client().GetAsync(LinkMailedTo("magic-bob@example.com"));
        Assert.Equal("/", opened.Headers.Location?.OriginalString);
    }
}
