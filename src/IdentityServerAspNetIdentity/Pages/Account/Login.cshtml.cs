/*
 * Handles the e-mail login form: GET renders it, and POST validates the address. For an existing
 * account, POST mails a link whose token VerifyMagic checks with the same provider and purpose.
 * The ReturnUrl carried through the form is narrowed to a local path before it enters the link,
 * and the link's base comes from the configured IdsUrl.
 */
using System.ComponentModel.DataAnnotations;
using IdentityServerAspNetIdentity.Configuration;
using IdentityServerAspNetIdentity.Interface;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace IdentityServerAspNetIdentity.Pages.Account
{
    /// <summary>
    /// Login by e-mail: a known address gets a one-time link to VerifyMagic. Every valid address is
    /// sent on to Check Your Email, so the page does not reveal which users exist.
    /// </summary>
    public class LoginModel : PageModel
    {
        private readonly UserManager<User> _userManager;
        private readonly IEmailSender _emailSender;
        private readonly ServiceConfiguration _serviceConfiguration;

        public LoginModel(UserManager<User> userManager, IEmailSender emailSender, ServiceConfiguration serviceConfiguration)
        {
            _userManager = userManager;
            _emailSender = emailSender;
            _serviceConfiguration = serviceConfiguration;
        }

        [BindProperty]
        [Required]
        [EmailAddress]
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// SupportsGet lets the query string of the GET fill ReturnUrl, so the form can post it
        /// back.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public string? ReturnUrl { get; set; }

        public void OnGet()
        {
        }

        public async Task<IActionResult> OnPostAsync()
        {
            if (!ModelState.IsValid)
            {
                return Page();
            }

            var user = await _userManager.FindByEmailAsync(Email);
            if (user != null)
            {
                // The purpose string is shared with VerifyMagicModel, and a token made for one
                // purpose does not verify for another. The default provider ties the token to the
                // user's current security stamp.
                var token = await _userManager.GenerateUserTokenAsync(user, TokenOptions.DefaultProvider, VerifyMagicModel.TokenPurpose);
                // Only local paths survive; an absolute off-site URL becomes '/', as
                // Login_Refusals checks.
                var returnUrl = Url.IsLocalUrl(ReturnUrl) ? ReturnUrl : "/";
                // TrimEnd avoids a double slash when IdsUrl ends in '/'. EscapeDataString keeps
                // '+', '/' and '=' in the token, and any '&' or '?' in the return path, from
                // breaking the query.
                var link = $"{_serviceConfiguration.IdsUrl.TrimEnd('/')}/Account/VerifyMagic?userId={user.Id}" +
                           $"&token={Uri.EscapeDataString(token)}&returnUrl={Uri.EscapeDataString(returnUrl)}";
                await _emailSender.SendEmailAsync(Email, "Login link", $"<p><a href=\"{link}\">Log in</a></p>");
            }

            return RedirectToPage("/Account/CheckYourEmail");
        }
    }
}
