/*
 * Shows a dialog window whose content comes from a MaterialMessageBoxViewModel that each instance
 * creates and binds as its DataContext. Callers configure it through chained setters, each writing
 * one view-model property and returning the same window, so a call such as new
 * MaterialMessageBox().setTitle(...).setMessage(...) fits in one expression before the window is
 * shown. The view model closes the window by invoking its CloseAction, which the constructor links
 * to Close.
 */
using MaterialDesignThemes.Wpf;
using Portals.ViewModels;
using Prism.Commands;
using System.Windows;
using System.Windows.Media;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for MaterialMessageBox.xaml
    /// </summary>
    public partial class MaterialMessageBox : Window
    {
        /// <summary>
        /// Assigned only in the constructor, so every setter writes to the same object that the
        /// XAML bindings read.
        /// </summary>
        private MaterialMessageBoxViewModel _viewModel;

        public MaterialMessageBox()
        {
            _viewModel = new MaterialMessageBoxViewModel();
            // The view model becomes the DataContext before InitializeComponent, so the XAML
            // bindings find it as soon as the markup loads.
            DataContext = _viewModel;
            InitializeComponent();
            // Lets the view model close this window through CloseAction without holding a
            // reference to the window itself.
            _viewModel.CloseAction += Close;
        }

        public MaterialMessageBox setTitle( string title )
        {
            _viewModel.MessageBoxTitle = title;
            return this;
        }

        public MaterialMessageBox setMessage( string message )
        {
            _viewModel.Message = message;
            return this;
        }

        public MaterialMessageBox setIcon( PackIconKind iconKind )
        {
            _viewModel.Icon = iconKind;
            return this;
        }

        public MaterialMessageBox setIconColor(SolidColorBrush iconColor )
        {
            _viewModel.IconColor = iconColor;
            return this;
        }

        public MaterialMessageBox setPositiveButtonText( string positiveButtonText )
        {
            _viewModel.PositiveButtonText = positiveButtonText;
            return this;
        }

        public MaterialMessageBox setNegativeButtonText( string negativeButtonText )
        {
            _viewModel.NegativeButtonText = negativeButtonText;
            return this;
        }

        public MaterialMessageBox setPositiveButtonColor( SolidColorBrush positiveButtonColor )
        {
            _viewModel.PositiveButtonColor = positiveButtonColor;
            return this;
        }

        public MaterialMessageBox setNegativeButtonColor( SolidColorBrush negativeButtonColor )
        {
            _viewModel.NegativeButtonColor = negativeButtonColor;
            return this;
        }

        public MaterialMessageBox setPositiveButtonVisible( bool positiveButtonVisible )
        {
            _viewModel.ShowPositiveButton = positiveButtonVisible;
            return this;
        }

        public MaterialMessageBox setNegativeButtonVisible( bool negativeButtonVisible )
        {
            _viewModel.ShowNegativeButton = negativeButtonVisible;
            return this;
        }

        public MaterialMessageBox setIconVisible( bool iconVisible )
        {
            _viewModel.ShowIcon = iconVisible;
            return this;
        }

        /// <summary>
        /// Replaces whatever positive button command the view model held; the window adds no
        /// closing behaviour of its own to the supplied command.
        /// </summary>
        public MaterialMessageBox setPositiveButtonCommand( DelegateCommand positiveButtonCommand )
        {
            _viewModel.PositiveButtonCommand = positiveButtonCommand;
            return this;
        }

        public MaterialMessageBox setNegativeButtonCommand( DelegateCommand negativeButtonCommand )
        {
            _viewModel.NegativeButtonCommand = negativeButtonCommand;
            return this;
        }

        public MaterialMessageBox setTitlebarColor(SolidColorBrush titlebarColor)
        {
            _viewModel.TitlebarColor = titlebarColor;
            return this;
        }
    }
}
