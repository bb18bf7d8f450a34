/*
 * Account options type; it declares no members and holds no settings.
 */
namespace IdentityServerAspNetIdentity.Pages.Account
{
    public class AccountOptions
    {
    }
}
