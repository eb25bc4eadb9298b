/*
 * Code-behind that builds the order changer's view model from the main window's view model, gives
 * it the window's Close as CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.OrderChangerWindow;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for OrderChangerWindow.xaml
    /// </summary>
    public partial class OrderChangerWindow : Window
    {
        public OrderChangerWindow(ViewModel.MainWindow.MainWindowViewModel mainWindowViewModel)
        {
            var vm = new OrderChangerWindowViewModel(mainWindowViewModel);
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
