/*
 * Groups settings into one object with public get/set properties, so a configuration binder can
 * fill each one from matching keys; any setting left unset stays null, or false for
 * SwaggerEnabled.
 */
using System.Collections.Generic;
using Duende.IdentityServer.Configuration;
using IdentityServerAspNetIdentity.Pages.Account;

namespace IdentityServerAspNetIdentity.Configuration
{
    public class ServiceConfiguration
    {
        public bool SwaggerEnabled { get; set; }
        public GalmetecUrl GalmetecUrl { get; set; }
        public AccountOptions AccountOptions { get; set; }
        public IdentityServerOptions IdentityServerOptions { get; set; }
        /// <summary>
        /// Being a list, it can hold any number of client entries, including none.
        /// </summary>
        public List<SpaClient> SpaClients { get; set; }
        public EmailAuth emailAuth { get; set; }
        public SMSAuth smsAuth { get; set; }
        public JwtAuth jwtAuth { get; set; }
        
        public GoogleAccountAuth googleAccountAuth { get; set; }
        public MicrosoftAccountAuth microsoftAccountAuth { get; set; }
        
        public AesConstants aesConstants { get; set; }
        public AwsSes awsSes { get; set; }
        public string IdsUrl { get; set; }
    }
}
