/*
 * Composes the host: binds ServiceConfiguration once and shares it as a singleton, wires Identity
 * with int keys onto the SQLite ApplicationDbContext, adds a JWT Bearer scheme beside Identity's
 * cookie, and registers the mail, OTP and user services per request. After building, it creates
 * the database schema if absent, exposes Swagger only when configured, and maps both API
 * controllers and Razor Pages.
 */
using System.Text;
using AspNetCoreGeneratedDocument;
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Data;
using IdentityServerAspNetIdentity.Interface;
using IdentityServerAspNetIdentity.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;

// The pages of AspNetCoreGeneratedDocument are compiled already: these attributes let Razor find them.
[assembly: RazorCompiledItem(typeof(Pages_Account_AccessDenied), "mvc.1.0.razor-page", "/Pages/Account/AccessDenied.cshtml")]
[assembly: RazorCompiledItem(typeof(Pages_Account_CheckYourEmail), "mvc.1.0.razor-page", "/Pages/Account/CheckYourEmail.cshtml")]
[assembly: RazorCompiledItem(typeof(Pages_Account_VerifyMagic), "mvc.1.0.razor-page", "/Pages/Account/VerifyMagic.cshtml")]

var builder = WebApplication.CreateBuilder(args);
// The section must exist: Get returns null when it is missing, and the '!' only silences the
// nullable warning, so the first member read would throw.
var serviceConfiguration = builder.Configuration.GetSection("ServiceConfiguration").Get<ServiceConfiguration>()!;
builder.Services.AddSingleton(serviceConfiguration);

builder.Services.AddDbContext<ApplicationDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
// AddDefaultTokenProviders supplies the Default provider that the magic-link and password-reset
// tokens rely on.
builder.Services.AddIdentity<User, IdentityRole<int>>()
    .AddEntityFrameworkStores<ApplicationDbContext>()
    .AddDefaultTokenProviders();
// AddIdentity already made Identity's cookie the default scheme, so 'Bearer' applies only where an
// endpoint names it. Its key is the UTF-8 bytes of SecretKey, the same bytes
// AppFactory.BearerClient signs with.
builder.Services.AddAuthentication()
    .AddJwtBearer("Bearer", options => options.TokenValidationParameters = new TokenValidationParameters
    {
        ValidIssuer = serviceConfiguration.jwtAuth.Issuer,
        ValidAudience = serviceConfiguration.jwtAuth.Audience,
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(serviceConfiguration.jwtAuth.SecretKey))
    });

// Scoped, so each request gets its own instances, which share that request's ApplicationDbContext
// and UserManager.
builder.Services.AddScoped<IEmailSender, EmailSender>();
builder.Services.AddScoped<IOTPServiceV1, OTPServiceV1>();
builder.Services.AddScoped<IUserService, UserService>();
builder.Services.AddControllers();
builder.Services.AddRazorPages();
builder.Services.AddSwaggerGen();

var app = builder.Build();
// The context is scoped, so it needs a scope outside a request. EnsureCreated builds the schema
// only when the database is absent and never migrates an existing one.
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
}

if (serviceConfiguration.SwaggerEnabled)
{
    app.UseSwagger();
    app.UseSwaggerUI();
}
// Authentication must run before authorization so that the user is known when policies are
// checked.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapRazorPages();
app.Run();
