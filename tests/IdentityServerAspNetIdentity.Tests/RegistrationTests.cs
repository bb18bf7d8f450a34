/*
 * Covers the bearer-protected registration endpoint: a full registration whose fields, password
 * and roles are read back through Identity, and each refusal with its status code and message.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;

namespace IdentityServerAspNetIdentity.Tests;

[Collection("app")]
public class RegistrationTests(AppFactory app)
{
    [Fact]
    public async Task Registration_WithToken_StoresTheUserWithItsFieldsPasswordAndRoles()
    {
        using var scope = app.Services.CreateScope();
        var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole<int>>>();
        // The role is created directly in the shared database, and its generated id is read back
        // for the request.
        await roleManager.CreateAsync(new IdentityRole<int>("crew"));
        var role = await roleManager.FindByNameAsync("crew");
        var body = AppFactory.NewUser("reg-ann", 201);
        body["crewid"] = "C-7";
        // 9999 names no role, so only 'crew' should be assigned.
        body["roleId"] = new[] { role!.Id, 9999 };

        var response = await app.RegisterAsync(body);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("\"userId\":201", await response.Content.ReadAsStringAsync());
        var userManager = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
        var user = await userManager.FindByNameAsync("reg-ann");
        Assert.Equal(("reg-ann@example.com", "Ann", "C-7", "harbor", 201), (user!.Email, user.FirstName, user.Crewid, user.Tenant, user.UserId));
        Assert.True(await userManager.CheckPasswordAsync(user, "Passw0rd!"));
        Assert.Equal(["crew"], await userManager.GetRolesAsync(user));
    }

    [Fact]
    public async Task Registration_Refusals()
    {
        Assert.Equal(HttpStatusCode.OK, (await app.RegisterAsync(AppFactory.NewUser("reg-bob", 202))).StatusCode);

        // Without a bearer token the endpoint answers 401 before any other check, so 'reg-cy'
        // stays free for the next case.
        var noToken = await app.Client().PostAsJsonAsync("/account/api/user-registration", AppFactory.NewUser("reg-cy", 203));
        Assert.Equal(HttpStatusCode.Unauthorized, noToken.StatusCode);

        // A new name with UserId 202, already taken by reg-bob, gives 409 Conflict.
        var takenUserId = await app.RegisterAsync(AppFactory.NewUser("reg-cy", 202));
        Assert.Equal(HttpStatusCode.Conflict, takenUserId.StatusCode);

        // A taken name with a free UserId gives 400 and the name message.
        var takenName = await app.RegisterAsync(AppFactory.NewUser("reg-bob", 204));
        Assert.Equal(HttpStatusCode.BadRequest, takenName.StatusCode);
        Assert.Contains("UserName already exists.", await takenName.Content.ReadAsStringAsync());

        var missingField = AppFactory.NewUser("reg-dee", 205);
        // Dropping the email field makes the request invalid, which gives 400.
        missingField.Remove("email");
        Assert.Equal(HttpStatusCode.BadRequest, (await app.RegisterAsync(missingField)).StatusCode);

        var weakPassword = AppFactory.NewUser("reg-eve", 206);
        // A five-character password fails Identity's length rule, and its description is returned.
        weakPassword["password"] = "short";
        var refused = await app.RegisterAsync(weakPassword);
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Contains("Passwords must be at least 6 characters.", await refused.Content.ReadAsStringAsync());
    }
}
