/*
 * Code-behind that builds the layouts window's view model from the main window's view model, gives
 * it the window's Close as CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.LayoutsWindow;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for LayoutsWindow.xaml
    /// </summary>
    public partial class LayoutsWindow : Window
    {
        public LayoutsWindow(ViewModel.MainWindow.MainWindowViewModel mainWindowViewModel)
        {
            var vm = new LayoutsWindowViewModel(mainWindowViewModel);
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
