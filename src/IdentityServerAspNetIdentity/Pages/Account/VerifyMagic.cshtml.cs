/*
 * Checks the userId and token from the mailed link with the same provider and purpose that Login
 * used, then signs the user in with a non-persistent cookie and returns to a local path.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace IdentityServerAspNetIdentity.Pages.Account
{
    /// <summary>
    /// Opens the login link that the Login page mails. A valid link signs the user in once: renewing
    /// the security stamp spends it.
    /// </summary>
    public class VerifyMagicModel : PageModel
    {
        public const string TokenPurpose = "MagicLinkLogin";

        private readonly UserManager<User> _userManager;
        private readonly SignInManager<User> _signInManager;

        public VerifyMagicModel(UserManager<User> userManager, SignInManager<User> signInManager)
        {
            _userManager = userManager;
            _signInManager = signInManager;
        }

        public async Task<IActionResult> OnGetAsync(int userId, string token, string? returnUrl)
        {
            var user = await _userManager.FindByIdAsync(userId.ToString());
            // A missing token is passed on as empty, so it is refused like any wrong token.
            if (user == null || !await _userManager.VerifyUserTokenAsync(user, TokenOptions.DefaultProvider, TokenPurpose, token ?? string.Empty))
            {
                return RedirectToPage("/Account/AccessDenied");
            }

            // Renewed before sign-in so that the new cookie carries the new stamp; it also
            // invalidates this user's other tokens made from the old stamp.
            await _userManager.UpdateSecurityStampAsync(user);
            await _signInManager.SignInAsync(user, isPersistent: false);
            // LocalRedirect throws on a non-local URL, so anything else falls back to the app
            // root.
            return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "~/");
        }
    }
}
