/*
 * Keeps the known display setups in an observable collection, so bound UI sees additions and
 * removals. It also holds the current setup, which is null until one is assigned.
 */
using System;
using System.Collections.ObjectModel;
using Portals.Model;

namespace Portals.Services.ProvidedServices {
    public class DisplayService {
        public ObservableCollection<DisplaySetup> DisplaySetups { get; set; } = new ObservableCollection<DisplaySetup>();
        public DisplaySetup CurrentDisplaySetup { get; set; } = null;

        public DisplaySetup GetCurrentSetupAsDisplaySetup() {return new DisplaySetup() {};}

        public void RefreshDisplays() {}
        /// <summary>
        /// Has the event-handler signature, so it can be subscribed directly to an event that
        /// reports changed display settings.
        /// </summary>
        public async void DisplaySettingsChanged(object sender, EventArgs e) {}
        public void RetrieveDisplaySetups() {}
    }
}
