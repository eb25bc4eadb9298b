/*
 * Holds what a layouts window binds to: the layout collection, the text typed as a new layout's
 * name, commands to save, apply or delete a given layout, and a command to close a given window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MaterialDesignThemes.Wpf;
using Portals.Model;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class LayoutsWindowViewModel : Bindable
    {

        public LayoutsWindowViewModel(ServiceProvider serviceProvider)
        {
        }

        public ObservableCollection<Layout> Layouts { get; }

        public string SaveFieldText { get; set; }

        public DelegateCommand SaveLayoutCommand { get; }

        public DelegateCommand<Layout> ApplyLayoutCommand { get;  }

        public DelegateCommand<Layout> DeleteLayoutCommand { get; }

        public DelegateCommand<Window> CloseCommand { get;  }
    }
}
