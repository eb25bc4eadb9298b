using Portals.ViewModels;
using Prism.Commands;
using System.Windows;
using System.Windows.Media;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for MaterialInputWindow.xaml
    /// </summary>
    public partial class MaterialInputWindow : Window
    {
        private MaterialInputWindowViewModel _viewModel;
        private DelegateCommand<string> _onWindowClosedCommand;

        /// <summary>
        /// Builder-style input box, like MaterialMessageBox: each setter writes to the view model and
        /// returns this. However the window closes, the on-close command gets the text last typed.
        /// </summary>
        public MaterialInputWindow()
        {
            _viewModel = new MaterialInputWindowViewModel();
            DataContext = _viewModel;
            InitializeComponent();
            _viewModel.CloseAction += Close;
            Closed += (sender, args) => _onWindowClosedCommand?.Execute(_viewModel.InputBoxText);
        }

        public MaterialInputWindow setTitle(string title)
        {
            _viewModel.MessageBoxTitle = title;
            return this;
        }

        public MaterialInputWindow setMessage(string message)
        {
            _viewModel.Message = message;
            return this;
        }

        public MaterialInputWindow setInputBoxText(string inputBoxText)
        {
            _viewModel.InputBoxText = inputBoxText;
            return this;
        }

        public MaterialInputWindow setTitlebarColor(SolidColorBrush titlebarColor)
        {
            _viewModel.TitlebarColor = titlebarColor;
            return this;
        }

        public MaterialInputWindow setNegativeButtonColor(SolidColorBrush negativeButtonColor)
        {
            _viewModel.NegativeButtonColor = negativeButtonColor;
            return this;
        }

        public MaterialInputWindow setPositiveButtonVisible(bool positiveButtonVisible)
        {
            _viewModel.ShowPositiveButton = positiveButtonVisible;
            return this;
        }

        public MaterialInputWindow setNegativeButtonText(string negativeButtonText)
        {
            _viewModel.NegativeButtonText = negativeButtonText;
            return this;
        }

        /// <summary>
        /// Runs with the new text on every change of the input box.
        /// </summary>
        public MaterialInputWindow setInputChangedCommand(DelegateCommand<string> inputChangedCommand)
        {
            _viewModel.InputChangedCommand = inputChangedCommand;
            return this;
        }

        public MaterialInputWindow setOnWindowClosedCommand(DelegateCommand<string> onWindowClosedCommand)
        {
            _onWindowClosedCommand = onWindowClosedCommand;
            return this;
        }
    }
}
