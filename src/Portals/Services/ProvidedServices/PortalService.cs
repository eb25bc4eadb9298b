using Portals.ViewModels;
using Portals.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Portals.Services.ProvidedServices {
    public class PortalService {
        private ServiceProvider _serviceProvider;

        /// <summary>
        /// One view model for each open portal window, observable so the UI updates when windows
        /// are added or removed.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals { get; set; } = new ObservableCollection<PortalWindowViewModel>();

        public bool HotKeyHideActive {get;set;}
        public bool PeekActive {get;set;}

        public PortalService(ServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// saveAfter defaults to true, so a bulk load should pass false to avoid one save per
        /// portal.
        /// </summary>
        public void CreatePortalWindow(Model.Portal portal, bool saveAfter = true) {
            PortalWindowViewModel viewModel = new PortalWindowViewModel(portal, _serviceProvider);
            PortalWindow window = new PortalWindow(viewModel);
            viewModel.Initialize(window);
            Portals.Add(viewModel);
            window.Show();

            if (saveAfter)
                _serviceProvider.SerializerService.SavePortals(Portals.Select(pwvm => pwvm.ThisPortal).ToList());
        }

        /// <summary>
        /// Closes without the prompt, working on a copy because each portal removes itself from
        /// Portals.
        /// </summary>
        public void CloseAllPortals() {
            foreach (PortalWindowViewModel portal in new List<PortalWindowViewModel>(Portals))
                portal.ClosePortal(false);
        }

        public void HideAllPortals() {
            foreach (PortalWindowViewModel portal in Portals)
                portal.IsHidden = true;
            HotKeyHideActive = true;
        }

        public void ShowAllPortals() {
            foreach (PortalWindowViewModel portal in Portals)
                portal.IsHidden = false;
            HotKeyHideActive = false;
        }

        /// <summary>
        /// A portal is loaded once its window's Loaded event has run. The caller waits on the UI
        /// thread, so the queued work down to Background priority, Loaded events included, is run
        /// here first.
        /// </summary>
        public bool AllPortalsLoaded() {
            Application.Current.Dispatcher.Invoke(() => { }, DispatcherPriority.Background);
            return Portals.All(portal => portal.Loaded);
        }

        /// <summary>
        /// Returns a string describing why a portal cannot be created for this path, or an empty
        /// string when it can.
        /// </summary>
        public string CanPortalBeCreatedResponse(string portalPath) {
            if (string.IsNullOrWhiteSpace(portalPath) || !Directory.Exists(portalPath))
                return $"The folder does not exist:\n{portalPath}";

            string fullPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(portalPath));
            if (Portals.Any(portal => string.Equals(Path.TrimEndingDirectorySeparator(Path.GetFullPath(portal.ThisPortal.PortalPath.Value)), fullPath, StringComparison.OrdinalIgnoreCase)))
                return $"A portal for this folder is already open:\n{portalPath}";

            return "";
        }
    }
}
