/*
 * Holds the live AppSettings and License, each starting as a fresh default object. ImportSettings
 * replaces AppSettings, and UpdateService reads the release channel from it.
 */
using Portals.Model;

namespace Portals.Services.ProvidedServices {
    public class SettingsService {
        private ServiceProvider _serviceProvider;

        public AppSettings AppSettings { get; set; } = new AppSettings();
        public License License { get; set; } = new License();
        /// <summary>
        /// Static, so one value is shared across all instances.
        /// </summary>
        public static bool DebugMode;

        public SettingsService(ServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }
    }
}
