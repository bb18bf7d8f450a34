namespace IdentityServerAspNetIdentity.Pages
{
    /// <summary>
    /// Standard event IDs for the login UI and pages.
    /// These will follow the style of the EventService.
    /// </summary>
    internal static class EventIds
    {
        private const int UIEventsStart = 10000;
        /// <summary>
        /// Each group starts 1000 above the previous one: consent at 11000, external login at
        /// 12000, backchannel login at 13000.
        /// </summary>
        private const int ConsentEventsStart = UIEventsStart + 1000;
        public const int InvalidId = ConsentEventsStart + 0;
        public const int NoConsentMatchingRequest = ConsentEventsStart + 1;

        private const int ExternalLoginEventsStart = ConsentEventsStart + 1000;
        public const int ExternalClaims = ExternalLoginEventsStart + 0;
        
        /// <summary>
        /// Offsets within a group must stay below 1000 to avoid colliding with the next group.
        /// </summary>
        private const int CibaEventsStart = ExternalLoginEventsStart + 1000;
        public const int InvalidBackchannelLoginId = CibaEventsStart + 0;
        public const int NoMatchingBackchannelLoginRequest = CibaEventsStart + 1;
    }
}
