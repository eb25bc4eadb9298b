/*
 * Backs a window that lists saved display setups. From it the user can save the current setup
 * under a name, delete a setup, refresh the list or close. The lists it shows come straight from
 * DisplayService and LayoutService, so additions and removals made here appear in any other view
 * bound to the same collections. Each change to the display setup list is followed by
 * SerializerService.SaveDisplaySetups with a ToList snapshot, and closing saves once more before
 * the window closes.
 */
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class DisplaySetupsWindowViewModel : Bindable
    {
        private ServiceProvider _serviceProvider;

        public DisplaySetupsWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            // The list is retrieved in the constructor, so it is already filled when the window
            // binds to DisplaySetups.
            _serviceProvider.DisplayService.RetrieveDisplaySetups();
        }

        public ObservableCollection<DisplaySetup> DisplaySetups => _serviceProvider.DisplayService.DisplaySetups;

        public ObservableCollection<Layout> Layouts => _serviceProvider.LayoutService.Layouts;

        private string _saveFieldText = string.Empty;
        public string SaveFieldText
        {
            get => _saveFieldText;
            set => SetProperty(ref _saveFieldText, value);
        }

        private DelegateCommand _saveDisplaySetupCommand;
        /// <summary>
        /// Created on first read and cached in the field, so bindings get the same command instance
        /// each time.
        /// </summary>
        public DelegateCommand SaveDisplaySetupCommand =>
            _saveDisplaySetupCommand ?? (_saveDisplaySetupCommand = new DelegateCommand(ExecuteSaveDisplaySetupCommand));

        void ExecuteSaveDisplaySetupCommand()
        {
            // Names that are empty or whitespace only are refused before any duplicate check runs.
            if (string.IsNullOrWhiteSpace(SaveFieldText))
            {
                _serviceProvider.MessageBoxService.ShowError("Name Required", "Enter a name first!");
                return;
            }

            else
            {
                // Duplicates are found by Equals against the current setup, not by name. A second
                // name for an unchanged setup is refused, while a reused name with a different
                // arrangement is saved. With an empty list the loop does nothing.
                foreach (var displaySetup in DisplaySetups)
                {
                    if ( displaySetup.Equals(_serviceProvider.DisplayService.CurrentDisplaySetup) )
                    {
                        _serviceProvider.MessageBoxService.ShowError("Already Exists", "Display Setup: " + displaySetup.Name + " already exists and is exactly the same as the current.");
                        return;
                    }
                }

                // The new setup takes the entered name and the Displays of the current setup. It
                // is added before the text is cleared and the list is written.
                _serviceProvider.DisplayService.DisplaySetups.Add(new DisplaySetup(SaveFieldText, _serviceProvider.DisplayService.CurrentDisplaySetup.Displays, null, false));

                SaveFieldText = string.Empty;

                _serviceProvider.SerializerService.SaveDisplaySetups(_serviceProvider.DisplayService.DisplaySetups.ToList());

                // Retrieval runs after the save, so it comes after the new entry has been written.
                _serviceProvider.DisplayService.RetrieveDisplaySetups();
            }
        }

        private DelegateCommand<DisplaySetup> _deleteDisplaySetupCommand;
        public DelegateCommand<DisplaySetup> DeleteDisplaySetupCommand =>
            _deleteDisplaySetupCommand ?? (_deleteDisplaySetupCommand = new DelegateCommand<DisplaySetup>(ExecuteDeleteDisplaySetupCommand));

        void ExecuteDeleteDisplaySetupCommand(DisplaySetup displaySetup)
        {
            // Removal and save happen only inside the callback handed to ShowYesNo, so nothing
            // changes unless the message box service invokes it.
            _serviceProvider.MessageBoxService.ShowYesNo("Are you sure?", "Are you sure you want to delete this Display Setup? This cannot be undone.", () =>
            {
                _serviceProvider.DisplayService.DisplaySetups.Remove(displaySetup);
                _serviceProvider.SerializerService.SaveDisplaySetups(_serviceProvider.DisplayService.DisplaySetups.ToList());
            }, null);
        }

        private DelegateCommand<Window> _closeCommand;
        public DelegateCommand<Window> CloseCommand =>
            _closeCommand ?? (_closeCommand = new DelegateCommand<Window>(ExecuteCloseCommand));

        void ExecuteCloseCommand(Window w)
        {
            _serviceProvider.SerializerService.SaveDisplaySetups(_serviceProvider.DisplayService.DisplaySetups.ToList());

            w.Close();
        }

        private DelegateCommand _refreshCommand;
        public DelegateCommand RefreshCommand =>
            _refreshCommand ?? (_refreshCommand = new DelegateCommand(ExecuteRefreshCommand));

        void ExecuteRefreshCommand()
        {
            _serviceProvider.DisplayService.RetrieveDisplaySetups();
        }
    }
}
