/*
 * Code-behind that creates the file picker's view model, hands it the window's Close as
 * CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.MyFilePicker;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for MyFilePicker.xaml
    /// </summary>
    public partial class MyFilePicker : Window
    {
        public MyFilePicker()
        {
            var vm = new MyFilePickerViewModel();
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
