/*
 * Code-behind that creates the color picker's view model, hands it the window's Close as
 * CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.MyColorPicker;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for MyColorPicker.xaml
    /// </summary>
    public partial class MyColorPicker : Window
    {
        public MyColorPicker()
        {
            var vm = new MyColorPickerViewModel();
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
