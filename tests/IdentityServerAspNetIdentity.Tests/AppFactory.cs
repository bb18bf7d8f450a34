/*
 * Runs Program in memory for the tests, giving each factory its own temporary folder for the
 * SQLite database and for a mail outbox that is read back as text files. Helpers build
 * non-redirecting clients, clients carrying a JWT signed with the app's own settings, and
 * registration bodies. AppCollection makes every test class share one factory, so tests must use
 * distinct user names, addresses and UserIds.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using IdentityServerAspNetIdentity.Configuration;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace IdentityServerAspNetIdentity.Tests;

/// <summary>The real program on a temporary SQLite file, its mail going to a temporary outbox.</summary>
public class AppFactory : WebApplicationFactory<Program>
{
    private readonly string _folder = Directory.CreateTempSubdirectory("security-tests").FullName;

    public AppFactory()
    {
        // Set in the constructor, before the host is first built on demand, so Program sees it at
        // startup.
        Environment.SetEnvironmentVariable("SES_OUTBOX", Path.Combine(_folder, "outbox"));
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Points Program's connection string at a fresh file; Program's EnsureCreated then builds
        // the schema there.
        builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={Path.Combine(_folder, "security.db")}");
    }

    public HttpClient Client()
    {
        // Redirects are not followed, so tests can assert the Location header and cookies of each
        // response.
        return CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
    }

    public string[] MailsTo(string address)
    {
        var outbox = Path.Combine(_folder, "outbox");
        // The trailing newline keeps one address from matching a longer one that starts with it.
        // With no outbox folder yet, no mail has gone out, so the result is an empty array.
        return Directory.Exists(outbox)
            ? Directory.GetFiles(outbox).Select(File.ReadAllText).Where(m => m.Contains($"To: {address}\n")).ToArray()
            : [];
    }

    public HttpClient BearerClient()
    {
        var jwt = Services.GetRequiredService<ServiceConfiguration>().jwtAuth;
        // Uses the running app's ServiceConfiguration, so the issuer, the audience and the
        // HmacSha256 key bytes match the Bearer scheme that Program configured.
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Issuer = jwt.Issuer,
            Audience = jwt.Audience,
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt.SecretKey)), SecurityAlgorithms.HmacSha256)
        });
        var client = Client();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return client;
    }

    /// <summary>
    /// A dictionary, so tests can drop or add keys before posting. The e-mail is derived from the
    /// user name, and the shared password meets Identity's default rules.
    /// </summary>
    public static Dictionary<string, object?> NewUser(string username, int userId) => new()
    {
        ["username"] = username, ["password"] = "Passw0rd!", ["firstName"] = "Ann", ["lastName"] = "Lee",
        ["email"] = $"{username}@example.com", ["emailConfirmed"] = true, ["loginMethod"] = "email",
        ["channel"] = "web", ["tenant"] = "harbor", ["userId"] = userId, ["deleted"] = 0, ["suspended"] = 0
    };

    public Task<HttpResponseMessage> RegisterAsync(Dictionary<string, object?> user)
    {
        return BearerClient().PostAsJsonAsync("/account/api/user-registration", user);
    }
}

/// <summary>
/// Classes in one xUnit collection share the fixture and do not run in parallel, which the shared
/// database relies on.
/// </summary>
[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFactory>
{
}
