/*
 * Holds everything a Material Design style message box shows: title, message, icon and icon
 * colour, two buttons with text, colour and visibility, and a title-bar brush. Each is a notifying
 * property with a default. The caller fills these in and may supply PositiveButtonCommand or
 * NegativeButtonCommand for the work a button triggers. The Local button commands close the box
 * through CloseAction and then run that caller command, so CloseAction must be set before any
 * button is used.
 */
using MaterialDesignThemes.Wpf;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PortalsMVVM.ViewModel.MyMaterialMessageBox
{
    class MyMaterialMessageBoxViewModel : BindableBase
    {
        public Action CloseAction;

        /// <summary>
        /// These defaults apply to any property the caller leaves unset.
        /// </summary>
        private string _messageBoxTitle = "Message";
        private string _message = "This is a message, you are not supposed to see this, something went wrong";
        private PackIconKind _icon = PackIconKind.ConnectionClosedRefused;
        private SolidColorBrush _iconColor = new SolidColorBrush(Colors.CornflowerBlue);
        private string _positiveButtonText = "Yes";
        private string _negativeButtonText = "No";
        private SolidColorBrush _positiveButtonColor = new SolidColorBrush(Colors.DarkGreen);
        private SolidColorBrush _negativeButtonColor = new SolidColorBrush(Colors.DarkRed);
        private ICommand _positiveButtonCommand;
        private ICommand _negativeButtonCommand;

        private bool _showPositiveButton = true;
        private bool _showNegativeButton = true;
        private bool _showIcon = true;
        /// <summary>
        /// Read from the application resources when the instance is created. Application.Current
        /// must therefore exist and hold a resource with this key, or FindResource throws.
        /// </summary>
        private SolidColorBrush _titlebarColor = (SolidColorBrush)Application.Current.FindResource("PrimaryHueDarkBrush");

        public ICommand CloseCommand { get; private set; }
        public ICommand PositiveButtonCommandLocal { get; private set; }
        public ICommand NegativeButtonCommandLocal { get; private set; }

        public MyMaterialMessageBoxViewModel()
        {
            CloseCommand = new DelegateCommand(OnCloseClicked);
            PositiveButtonCommandLocal = new DelegateCommand(OnPositiveButtonClicked);
            NegativeButtonCommandLocal = new DelegateCommand(OnNegativeButtonClicked);
        }

        /// <summary>
        /// The box closes before the caller's command runs, and that command receives a null
        /// parameter. With no command supplied, the button only closes the box; the positive
        /// handler below follows the same order.
        /// </summary>
        private void OnNegativeButtonClicked()
        {
            CloseAction.Invoke();
            NegativeButtonCommand?.Execute(null);
        }

        private void OnPositiveButtonClicked()
        {
            CloseAction.Invoke();
            PositiveButtonCommand?.Execute(null);
        }

        /// <summary>
        /// Closes without running either caller command.
        /// </summary>
        private void OnCloseClicked()
        {
            CloseAction.Invoke();
        }

        public string MessageBoxTitle
        {
            get { return _messageBoxTitle; }
            set { SetProperty(ref _messageBoxTitle, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public PackIconKind Icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value); }
        }

        public SolidColorBrush IconColor
        {
            get { return _iconColor; }
            set { SetProperty(ref _iconColor, value); }
        }

        public string PositiveButtonText
        {
            get { return _positiveButtonText; }
            set { SetProperty(ref _positiveButtonText, value); }
        }

        public string NegativeButtonText
        {
            get { return _negativeButtonText; }
            set { SetProperty(ref _negativeButtonText, value); }
        }

        public SolidColorBrush PositiveButtonColor
        {
            get { return _positiveButtonColor; }
            set { SetProperty(ref _positiveButtonColor, value); }
        }

        public SolidColorBrush NegativeButtonColor
        {
            get { return _negativeButtonColor; }
            set { SetProperty(ref _negativeButtonColor, value); }
        }

        public bool ShowPositiveButton
        {
            get { return _showPositiveButton; }
            set { SetProperty(ref _showPositiveButton, value); }
        }

        public bool ShowNegativeButton
        {
            get { return _showNegativeButton; }
            set { SetProperty(ref _showNegativeButton, value); }
        }

        public bool ShowIcon
        {
            get { return _showIcon; }
            set { SetProperty(ref _showIcon, value); }
        }

        /// <summary>
        /// Run by OnPositiveButtonClicked after the box has closed. Null means the positive button
        /// only closes the box.
        /// </summary>
        public ICommand PositiveButtonCommand
        {
            get { return _positiveButtonCommand; }
            set { SetProperty(ref _positiveButtonCommand, value); }
        }

        public ICommand NegativeButtonCommand
        {
            get { return _negativeButtonCommand; }
            set { SetProperty(ref _negativeButtonCommand, value); }
        }

        public SolidColorBrush TitlebarColor
        {
            get { return _titlebarColor; }
            set { SetProperty(ref _titlebarColor, value); }
        }
    }
}
