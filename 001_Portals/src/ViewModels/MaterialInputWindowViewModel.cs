/*
 * Holds the state of a material-style input dialog: the title, message, input text, button texts,
 * colours and visibility, plus the commands behind the buttons. Each property raises a change
 * notification through SetProperty. CloseAction, which the owner must assign, is what closes the
 * window. Each button's Local command closes first and then runs the command the caller supplied,
 * or a fallback when none was supplied. The constructor fills in defaults so that an unconfigured
 * dialog still shows text and theme colours.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    class MaterialInputWindowViewModel : Bindable
    {
        private DelegateCommand _positiveButtonCommand;
        private DelegateCommand _negativeButtonCommand;
        private DelegateCommand<string> _inputChangedCommand;
        private string _inputBoxText;
        private string _messageBoxTitle;
        private string _message;
        private string _positiveButtonText;
        private string _negativeButtonText;
        private SolidColorBrush _positiveButtonColor;
        private SolidColorBrush _negativeButtonColor;
        private bool _showPositiveButton;
        private bool _showNegativeButton;
        private SolidColorBrush _titlebarColor;

        #region Properties
        /// <summary>
        /// Stays null until assigned. Every call site uses ?.Invoke, so a close request does
        /// nothing while it is unset.
        /// </summary>
        public Action CloseAction;
        public DelegateCommand CloseCommand => new DelegateCommand(() => CloseAction?.Invoke());

        /// <summary>
        /// Closes the dialog before running the caller's command. The null check always passes
        /// because the getter substitutes a close-only command when none was set.
        /// </summary>
        public DelegateCommand PositiveButtonCommandLocal => new DelegateCommand(() =>
        {
            CloseAction?.Invoke();
            if (PositiveButtonCommand != null) PositiveButtonCommand.Execute();
        });

        public DelegateCommand NegativeButtonCommandLocal => new DelegateCommand(() =>
        {
            CloseAction?.Invoke();
            if (NegativeButtonCommand != null) NegativeButtonCommand.Execute();
        });

        /// <summary>
        /// Stores the typed text, turning null into string.Empty, and then passes the original
        /// text, null included, to InputChangedCommand.
        /// </summary>
        public DelegateCommand<string> InputChangedCommandLocal => new DelegateCommand<string>((text) =>
        {
            InputBoxText = text ?? string.Empty;
            if (InputChangedCommand != null) InputChangedCommand.Execute(text);
        });


        /// <summary>
        /// When nothing was assigned, the getter returns a fresh close-only command on every read
        /// instead of null, and assigning null brings that fallback back.
        /// </summary>
        public DelegateCommand PositiveButtonCommand { get => _positiveButtonCommand ?? new DelegateCommand(() => CloseAction?.Invoke()); set => SetProperty(ref _positiveButtonCommand, value); }
        public DelegateCommand NegativeButtonCommand { get => _negativeButtonCommand ?? new DelegateCommand(() => CloseAction?.Invoke()); set => SetProperty(ref _negativeButtonCommand, value); }
        /// <summary>
        /// The fallback only copies the text into InputBoxText.
        /// </summary>
        public DelegateCommand<string> InputChangedCommand { get => _inputChangedCommand ?? new DelegateCommand<string>((text) => InputBoxText = text); set => SetProperty(ref _inputChangedCommand, value); }
        public string InputBoxText { get => _inputBoxText; set => SetProperty(ref _inputBoxText, value); }
        public string MessageBoxTitle { get => _messageBoxTitle; set => SetProperty(ref _messageBoxTitle, value); }
        public string Message { get => _message; set => SetProperty(ref _message, value); }
        public string PositiveButtonText { get => _positiveButtonText; set => SetProperty(ref _positiveButtonText, value); }
        public string NegativeButtonText { get => _negativeButtonText; set => SetProperty(ref _negativeButtonText, value); }
        public SolidColorBrush PositiveButtonColor { get => _positiveButtonColor; set => SetProperty(ref _positiveButtonColor, value); }
        public SolidColorBrush NegativeButtonColor { get => _negativeButtonColor; set => SetProperty(ref _negativeButtonColor, value); }
        public bool ShowPositiveButton { get => _showPositiveButton; set => SetProperty(ref _showPositiveButton, value); }
        public bool ShowNegativeButton { get => _showNegativeButton; set => SetProperty(ref _showNegativeButton, value); }
        public SolidColorBrush TitlebarColor { get => _titlebarColor; set => SetProperty(ref _titlebarColor, value); }

        /// <summary>
        /// Drags the window that holds the title bar while the left button is held.
        /// </summary>
        public ICommand TitlebarMouseMove => new DelegateCommand<MouseEventArgs>(e =>
        {
            // The check is needed because DragMove throws InvalidOperationException unless the
            // left button is down. The window to drag is found from the event's source element.
            if(e.LeftButton == MouseButtonState.Pressed)Window.GetWindow(e.Source as DependencyObject)?.DragMove();
        });
        #endregion

        #region Constructor
        /// <summary>
        /// These are the defaults for an unconfigured dialog. Each brush needs Application.Current
        /// and a Color resource named SecondaryHueMidColor, or the cast throws.
        /// </summary>
        public MaterialInputWindowViewModel()
        {
            InputBoxText = string.Empty;
            MessageBoxTitle = "Material Input Box";
            Message = "Please fill in the field below";
            PositiveButtonText = "Okay";
            NegativeButtonText = "Cancel";
            PositiveButtonColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
            NegativeButtonColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
            ShowPositiveButton = true;
            ShowNegativeButton = true;
            TitlebarColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
        }
        #endregion
    }
}
