/*
 * Keeps the in-memory list of saved layouts and applies a layout by replacing every open portal.
 * ApplyLayout can ask first through MessageBoxService. It then closes all current portals and
 * recreates windows from a deep copy of the layout's portals, all on the UI thread. FindById looks
 * up a layout by its string id.
 */
using Portals.Model;
using Portals.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Portals.Services.ProvidedServices
{
    public class LayoutService
    {
        private ServiceProvider _serviceProvider;

        public ObservableCollection<Layout> Layouts { get; set; } = new ObservableCollection<Layout>();

        public LayoutService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void ApplyLayout(Layout layout, bool prompt = true)
        {
            // When prompting, this relies on ShowYesNo not returning until the dialog has closed.
            // Closing the dialog without choosing leaves confirmed false, so nothing is applied.
            bool confirmed = !prompt;
            if (prompt)
            {
                _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", $"Apply layout: {layout.Name}?\n\nIf the current layout is not saved, it will be lost.", yesCommand: () =>
                {
                    confirmed = true;
                },
                noCommand: () =>
                {
                    confirmed = false;
                });
            }
            
            if(confirmed)
            {
                Application.Current.Dispatcher.Invoke(() => 
                {
                    // Iterates over a snapshot because ClosePortal may remove the portal from the
                    // live Portals collection.
                    foreach (PortalWindowViewModel portal in new List<PortalWindowViewModel>(_serviceProvider.PortalService.Portals))
                    {
                        portal.ClosePortal(false);
                    }

                    // The live portals get a copy, so using them leaves the saved layout as it is.
                    foreach (Portal portal in _serviceProvider.SerializerService.DeepCopy(layout.Portals))
                    {
                        _serviceProvider.PortalService.CreatePortalWindow(portal, true);
                    }
                });
            }
        }

        /// <summary>
        /// Returns the first layout with a matching id, or null if none matches, including for a
        /// null id with no null-id layout.
        /// </summary>
        public Layout FindById(string id)
        {
            foreach(var layout in Layouts)
            {
                if (layout.Id == id)
                    return layout;
            }
            return null;
        }
    }
}
