/*
 * Shows the welcome view, giving a fresh view model the window's own Close as its close callback
 * before making it the data context.
 */
using System.Windows;
using PortalsMVVM.ViewModel.WelcomeWindow;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for WelcomeWindow.xaml
    /// </summary>
    public partial class WelcomeWindow
    {
        public WelcomeWindow()
        {
            InitializeComponent();
            var vm = new WelcomeWindowViewModel();

            if (vm.CloseAction == null)
                vm.CloseAction = Close;

            DataContext = vm;
        }
    }
}
