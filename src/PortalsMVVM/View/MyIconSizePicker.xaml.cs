/*
 * Code-behind that passes the given icon size to a new view model, hands it the window's Close as
 * CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.MyIconSizePicker;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for MyIconSizePicker.xaml
    /// </summary>
    public partial class MyIconSizePicker : Window
    {
        public MyIconSizePicker(int current)
        {
            var vm = new MyIconSizePickerViewModel(current);
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
