/*
 * Bundles one instance of each service behind settable properties and is passed to service
 * constructors. Services reach one another through it, as when SerializerService calls
 * SettingsService and MessageBoxService. The properties start null, so each must be assigned
 * before any service calls through it.
 */
namespace Portals.Services {
    public class ServiceProvider {
        public ProvidedServices.AppManagerService AppManagerService { get; set; }
        public ProvidedServices.DisplayService DisplayService { get; set; }
        public ProvidedServices.FileIOService FileIOService { get; set; }
        public ProvidedServices.IconService IconService { get; set; }
        public ProvidedServices.LayoutService LayoutService { get; set; }
        public ProvidedServices.LicenseService LicenseService { get; set; }
        public ProvidedServices.MessageBoxService MessageBoxService { get; set; }
        public ProvidedServices.PortalService PortalService { get; set; }
        public ProvidedServices.SerializerService SerializerService { get; set; }
        public ProvidedServices.SettingsService SettingsService { get; set; }
        public ProvidedServices.UpdateService UpdateService { get; set; }
        public ProvidedServices.WindowService WindowService { get; set; }
    }
}
