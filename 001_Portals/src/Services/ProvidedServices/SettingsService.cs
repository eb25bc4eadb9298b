using Portals.Model;
using System;
using System.IO;

namespace Portals.Services.ProvidedServices {
    /// <summary>
    /// Keeps the live AppSettings and License in memory; both start as fresh defaults until
    /// replaced.
    /// </summary>
    public class SettingsService {
        private ServiceProvider _serviceProvider;

        public AppSettings AppSettings { get; set; } = new AppSettings();
        public License License { get; set; } = new License();
        /// <summary>
        /// DebugMode is static, so it is shared by every instance of this service. It is on when
        /// the marker file debugmode.yes exists in the Portals data folder; its content is not read.
        /// </summary>
        public static bool DebugMode;

        public SettingsService(ServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
            DebugMode = File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Portals", "debugmode.yes"));
        }
    }
}
