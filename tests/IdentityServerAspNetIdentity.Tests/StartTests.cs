/*
 * Startup smoke tests: the Swagger document lists the four API routes, and the precompiled pages
 * render.
 */
namespace IdentityServerAspNetIdentity.Tests;

[Collection("app")]
public class StartTests(AppFactory app)
{
    [Fact]
    public async Task Start_ServesTheSwaggerDocumentOfTheApi()
    {
        // Needs SwaggerEnabled in the settings that the tests run with.
        var document = await app.Client().GetStringAsync("/swagger/v1/swagger.json");

        foreach (var path in new[] { "/forgot-password", "/verify-otp", "/reset-password", "/account/api/user-registration" })
        {
            Assert.Contains($"\"{path}\"", document);
        }
    }

    [Fact]
    public async Task CompiledPages_RenderTheirText()
    {
        // These pages come from the RazorCompiledItem entries in Program.
        Assert.Contains("<h1>Access Denied</h1>", await app.Client().GetStringAsync("/Account/AccessDenied"));
        Assert.Contains("We've sent a login link to your email address", await app.Client().GetStringAsync("/Account/CheckYourEmail"));
    }
}
