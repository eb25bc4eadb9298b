/*
 * Code-behind that passes min, max and stepSize unchecked to a new view model, hands it the
 * window's Close as CloseAction, and binds it.
 */
using System.Windows;
using PortalsMVVM.ViewModel.MyTransparencyPicker;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for MyTransparencyPicker.xaml
    /// </summary>
    public partial class MyTransparencyPicker : Window
    {
        public MyTransparencyPicker(double min, double max, double stepSize)
        {
            var vm = new MyTransparencyPickerViewModel(min, max, stepSize);
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }
    }
}
