/*
 * Tracks the machine's current display arrangement and responds when it changes. RefreshDisplays
 * snapshots the screens into CurrentDisplaySetup. When displays change, DisplaySettingsChanged
 * polls for the new arrangement and matches it against the saved DisplaySetups. Depending on the
 * matched setup, it applies, offers or only mentions an associated layout through LayoutService,
 * or shows a toast. It finishes by reloading the saved setups and marking the one equal to the
 * current arrangement as active.
 */
using Microsoft.Toolkit.Uwp.Notifications;
using Portals.Model;
using Portals.Static;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Portals.Services.ProvidedServices
{
    public class DisplayService
    {
        private ServiceProvider _serviceProvider;
        public DisplaySetup CurrentDisplaySetup { get; set; }
        public ObservableCollection<DisplaySetup> DisplaySetups { get; set; } = new ObservableCollection<DisplaySetup>();

        public DisplayService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public DisplaySetup GetCurrentSetupAsDisplaySetup()
        {
            List<Display> displays = new List<Display>();
            // The "_current" setup is built with no associated layout. Its display list is filled
            // in only after construction.
            DisplaySetup current = new DisplaySetup("_current", displays, null, false);

            foreach (var screen in WpfScreen.AllScreens())
            {
                displays.Add(new Display(screen));
            }

            return current;
        }

        public void RefreshDisplays()
        {
            CurrentDisplaySetup = GetCurrentSetupAsDisplaySetup();
        }

        /// <summary>
        /// Exits at once if auto-detection is turned off. As async void, it returns to the event
        /// source at its first await while the polling continues.
        /// </summary>
        public async void DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (!_serviceProvider.SettingsService.AppSettings.AutoDetectDisplyChanges.Value)
                return;

            // elapsed starts at -1, so the first pass runs with 0. Without a change the loop makes
            // 11 checks, one per second, about 11 s in all. A change found on the third pass, with
            // elapsed equal to 2, ends the loop after that pass's delay, about 3 s.
            int elapsed = -1;
            bool gotChange = false;
            do
            {
                elapsed += 1;
                DisplaySetup displaySetup = GetCurrentSetupAsDisplaySetup();

                if (!displaySetup.Equals(CurrentDisplaySetup))
                {
                    CurrentDisplaySetup = displaySetup;
                    gotChange = true;
                }
                await Task.Delay(1000);
            }
            while (!gotChange && elapsed < 10); //try every second for 10 seconds

            // If no change was seen, matching still runs against the unchanged
            // CurrentDisplaySetup.
            bool isValidDisplayCombination = false;
            DisplaySetup matchedSetup = null;
            foreach (var setup in DisplaySetups)
            {
                if (setup.Equals(CurrentDisplaySetup))
                {
                    isValidDisplayCombination = true;
                    matchedSetup = setup;
                    break;
                }
            }

            if (isValidDisplayCombination && matchedSetup != null)
            {
                // There are three outcomes. With a layout and auto-apply, the layout is applied
                // without a prompt. With a layout but no auto-apply, the user is asked if the
                // prompt setting is on and nothing happens otherwise. With no layout, only a toast
                // is shown.
                if (matchedSetup.AssociatedLayoutGuid != null && matchedSetup.AutoApplyLayout)
                {
                    //matching setup + associated layout (auto apply)
                    Layout layout = _serviceProvider.LayoutService.Layouts.ToList().Find(layout => layout.Id == matchedSetup.AssociatedLayoutGuid);
                    if(layout != null)
                        _serviceProvider.LayoutService.ApplyLayout(layout, false);
                }
                else if(matchedSetup.AssociatedLayoutGuid != null && !matchedSetup.AutoApplyLayout)
                {
                    if(_serviceProvider.SettingsService.AppSettings.PromptToChangeLayoutOnDisplayChange.Value)
                        _serviceProvider.MessageBoxService.ShowYesNo("Display Change Detected", $"Portals detected a display change and found a matching Setup:\n\nName: {matchedSetup.Name}\nAssociated Layout: {_serviceProvider.LayoutService.FindById(matchedSetup.AssociatedLayoutGuid)?.Name}\n\nDo you want to apply it?", () =>
                        {
                            // The layout is looked up again inside the Yes action, and a layout
                            // that no longer exists is skipped.
                            Layout layout = _serviceProvider.LayoutService.FindById(matchedSetup.AssociatedLayoutGuid);
                            if (layout != null)
                                _serviceProvider.LayoutService.ApplyLayout(layout, false);
                        }, null);
                }
                else
                {
                    new ToastContentBuilder()
                        .AddText("Portals detected a display change")
                        .AddText($"A matching Display Setup was found but it didn't have an associated layout.")
                        .SetToastScenario(ToastScenario.Reminder)
                        .Show();
                }
            }
            else
            {
                new ToastContentBuilder()
                    .AddText("Portals detected a display change")
                    .AddText("No matching Display Setup was found.\n\nIt is recommended that for each different display setup you use, to save it as a Display Setup in the Portals app and associate a Layout to it.")
                    .SetToastScenario(ToastScenario.Reminder)
                    .Show();
            }
            RetrieveDisplaySetups();
        }

        /// <summary>
        /// Replaces the collection contents with a fresh read from the serializer. Each setup's
        /// IsActive is reset, then set only where it equals CurrentDisplaySetup.
        /// </summary>
        public void RetrieveDisplaySetups()
        {
            List<DisplaySetup> newDisplaySetups = _serviceProvider.SerializerService.RetrieveDisplaySetups();
            DisplaySetups.Clear();
            foreach(var setup in newDisplaySetups)
            {
                setup.IsActive = false;
                if (_serviceProvider.DisplayService.CurrentDisplaySetup.Equals(setup))
                {
                    setup.IsActive = true;
                }
            }
            DisplaySetups.AddRange(newDisplaySetups);
        }
    }
}
