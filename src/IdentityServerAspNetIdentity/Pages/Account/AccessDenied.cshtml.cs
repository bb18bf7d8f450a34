/*
 * Page model with no handlers; VerifyMagic redirects refused links to this page.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace IdentityServerAspNetIdentity.Pages.Account
{
    public class AccessDeniedModel : PageModel
    {
    }
}
