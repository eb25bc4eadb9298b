using AutoUpdaterDotNET;
using Prism.Commands;

namespace Portals.Services.ProvidedServices {
    public class UpdateService {
        /// <summary>
        /// manualCheck tells a user-started check apart from an automatic one; the optional command
        /// may be null.
        /// </summary>
        public void CheckForUpdate(bool manualCheck, bool autoUpdate, DelegateCommand autoUpdateValueChangedCommand = null) {}

        public void DownloadUpdate(UpdateInfoEventArgs args) {}
    }
}
