/*
 * Renders the account page that tells the user their login is being verified. When the page
 * executes, it sets the page title in the view data and writes fixed HTML, with no branching and
 * no reads of the model. The framework fills the injected helper properties, and the typed
 * ViewData and Model give access to a VerifyMagicModel.
 */
#nullable restore
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.RazorPages;
    using Duende.IdentityServer;
    using IdentityServerAspNetIdentity;
    using IdentityServerAspNetIdentity.Pages.Account;

    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/Account/VerifyMagic.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_Account_VerifyMagic : global::Microsoft.AspNetCore.Mvc.RazorPages.Page
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so the 1998 warning is disabled around this method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
        
            ViewData["Title"] = "Verifying Login";


WriteLiteral("\r\n<h2>Verifying login…</h2>\r\n<p>Please wait while we log you in.</p>\r\n");

        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework assigns these properties after construction, so default! only quiets
        /// nullable warnings until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<VerifyMagicModel> Html { get; private set; } = default!;
        /// <summary>
        /// If PageContext is null this yields null, and reading Model would then throw.
        /// </summary>
        public ViewDataDictionary<VerifyMagicModel> ViewData => (ViewDataDictionary<VerifyMagicModel>)PageContext?.ViewData!;
        public VerifyMagicModel Model => ViewData.Model;
    }
}
#pragma warning restore 1591
