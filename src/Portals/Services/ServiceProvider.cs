/*
 * Builds one instance of each application service and passes every one the same provider, so
 * services and view models reach one another only through this object's properties. The provider
 * is handed out before it is fully filled in, because the properties are assigned one at a time in
 * the constructor.
 */
using Portals.Services.ProvidedServices;

namespace Portals.Services
{
    public class ServiceProvider
    {
        public AppManagerService AppManagerService { get; set; }
        public DisplayService DisplayService { get; set; }
        public FileIOService FileIOService { get; set; }
        public IconService IconService { get; set; }
        public LayoutService LayoutService { get; set; }
        public LicenseService LicenseService { get; set; }
        public MessageBoxService MessageBoxService { get; set; }
        public PortalService PortalService { get; set; }
        public SerializerService SerializerService { get; set; }
        public SettingsService SettingsService { get; set; }
        public UpdateService UpdateService { get; set; }
        public WindowService WindowService { get; set; }

        public ServiceProvider()
        {
            // Order matters during construction: each service receives this provider while later
            // properties are still null. For example, while AppManagerService is being
            // constructed, every other service property is still unset, so a constructor that
            // reaches a sibling through the provider only sees the ones built before it.
            AppManagerService = new AppManagerService(this);
            DisplayService = new DisplayService(this);
            FileIOService = new FileIOService(this);
            IconService = new IconService(this);
            LayoutService = new LayoutService(this);
            LicenseService = new LicenseService(this);
            MessageBoxService = new MessageBoxService(this);
            PortalService = new PortalService(this);
            SerializerService = new SerializerService(this);
            SettingsService = new SettingsService(this);
            UpdateService = new UpdateService(this);
            WindowService = new WindowService(this);
        }
    }
}
