/*
 * Code-behind for a message dialog whose title, message, buttons, icon and colours are all held in
 * a private view model. Each setter writes one view model property and returns the same window, so
 * the calls can be chained before the dialog is shown. Nothing is checked or defaulted here, and
 * any property left unset keeps whatever value the view model starts with.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using PortalsMVVM.ViewModel.MyMaterialMessageBox;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for MyMaterialMessageBox.xaml. The setters return the box, so a dialog
    /// is built in one chain and then shown.
    /// </summary>
    public partial class MyMaterialMessageBox : Window
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the view model exists before
        /// DataContext is set and before any setter is called.
        /// </summary>
        private readonly MyMaterialMessageBoxViewModel vm = new MyMaterialMessageBoxViewModel();

        public MyMaterialMessageBox()
        {
            vm.CloseAction = Close;
            DataContext = vm;
            InitializeComponent();
        }

        public MyMaterialMessageBox setTitle(string title) { vm.MessageBoxTitle = title; return this; }
        public MyMaterialMessageBox setMessage(string message) { vm.Message = message; return this; }
        /// <summary>
        /// The commands are only stored here, and whatever they do, including whether the box
        /// closes, is left to the view model and the bound buttons.
        /// </summary>
        public MyMaterialMessageBox setPositiveButtonCommand(ICommand command) { vm.PositiveButtonCommand = command; return this; }
        public MyMaterialMessageBox setNegativeButtonCommand(ICommand command) { vm.NegativeButtonCommand = command; return this; }
        public MyMaterialMessageBox setPositiveButtonText(string text) { vm.PositiveButtonText = text; return this; }
        public MyMaterialMessageBox setNegativeButtonText(string text) { vm.NegativeButtonText = text; return this; }
        public MyMaterialMessageBox setPositiveButtonColor(SolidColorBrush color) { vm.PositiveButtonColor = color; return this; }
        public MyMaterialMessageBox setNegativeButtonColor(SolidColorBrush color) { vm.NegativeButtonColor = color; return this; }
        /// <summary>
        /// The negative button's text, colour and command stay stored whether or not the button is
        /// shown.
        /// </summary>
        public MyMaterialMessageBox setNegativeButtonVisible(bool visible) { vm.ShowNegativeButton = visible; return this; }
        public MyMaterialMessageBox setIcon(PackIconKind icon) { vm.Icon = icon; return this; }
        public MyMaterialMessageBox setIconColor(SolidColorBrush color) { vm.IconColor = color; return this; }
        public MyMaterialMessageBox setTitlebarColor(SolidColorBrush color) { vm.TitlebarColor = color; return this; }
    }
}
