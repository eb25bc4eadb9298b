/*
 * Holds what a display setups window binds to: collections of display setups and of layouts, the
 * text typed as a name for a new save, and commands to save, to delete a given setup, to close a
 * given window and to refresh.
 */
using MaterialDesignThemes.Wpf;
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Windows;

namespace Portals.ViewModels
{
    public class DisplaySetupsWindowViewModel : Bindable
    {
        public DisplaySetupsWindowViewModel(ServiceProvider serviceProvider)
        {
            
        }

        public ObservableCollection<DisplaySetup> DisplaySetups { get; }
        public ObservableCollection<Layout> Layouts { get; }

        public string SaveFieldText { get; set;  }

        public DelegateCommand SaveDisplaySetupCommand { get; }

        public DelegateCommand<DisplaySetup> DeleteDisplaySetupCommand { get; }

        public DelegateCommand<Window> CloseCommand { get; }
        public DelegateCommand RefreshCommand { get; }
    }
}
