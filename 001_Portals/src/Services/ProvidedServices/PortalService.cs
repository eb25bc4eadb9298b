using Portals.ViewModels;
using System.Collections.ObjectModel;

namespace Portals.Services.ProvidedServices {
    public class PortalService {

        /// <summary>
        /// One view model for each open portal window, observable so the UI updates when windows
        /// are added or removed.
        /// </summary>
        public ObservableCollection<PortalWindowViewModel> Portals { get; set; } = new ObservableCollection<PortalWindowViewModel>();

        public bool HotKeyHideActive {get;set;}
        public bool PeekActive {get;set;}

        /// <summary>
        /// saveAfter defaults to true, so a bulk load should pass false to avoid one save per
        /// portal.
        /// </summary>
        public void CreatePortalWindow(Model.Portal portal, bool saveAfter = true) {}

        public void CloseAllPortals() {}

        public void HideAllPortals() {}

        public void ShowAllPortals() {}

        public bool AllPortalsLoaded() {return false;}

        /// <summary>
        /// Returns a string describing why a portal cannot be created for this path.
        /// </summary>
        public string CanPortalBeCreatedResponse(string portalPath) {return "";}
    }
}
