/*
 * Holds the state of a material-style message box: the title, message, an optional icon and its
 * colour, and two buttons with text, colour, visibility and commands. The MaterialMessageBox
 * builder methods write straight into these properties, and each one raises a change notification
 * through SetProperty. The Local commands close through CloseAction first and then run the
 * caller's command, or a close-only fallback when none was set.
 */
using MaterialDesignThemes.Wpf;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;
using System;
using System.Windows;
using System.Windows.Media;

namespace Portals.ViewModels
{
    public class MaterialMessageBoxViewModel : Bindable
    {
        private DelegateCommand _positiveButtonCommand;
        private DelegateCommand _negativeButtonCommand;
        private string _messageBoxTitle;
        private string _message;
        private PackIconKind _icon;
        private SolidColorBrush _iconColor;
        private string _positiveButtonText;
        private string _negativeButtonText;
        private SolidColorBrush _positiveButtonColor;
        private SolidColorBrush _negativeButtonColor;
        private bool _showPositiveButton;
        private bool _showNegativeButton;
        private bool _showIcon;
        private SolidColorBrush _titlebarColor;

        #region Properties
        /// <summary>
        /// Assigned by whoever owns the window. Calls use ?.Invoke, so with no action set, nothing
        /// closes.
        /// </summary>
        public Action CloseAction;
        public DelegateCommand CloseCommand => new DelegateCommand(() => CloseAction?.Invoke());

        /// <summary>
        /// Closing comes before the caller's command, so a command such as the reset confirmation
        /// runs after the box has been asked to close. The getter never yields null, so the check
        /// always passes.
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
        /// An unset command falls back to a new close-only command built on each read, and
        /// assigning null brings that fallback back.
        /// </summary>
        public DelegateCommand PositiveButtonCommand { get => _positiveButtonCommand ?? new DelegateCommand(() => CloseAction?.Invoke()); set => SetProperty(ref _positiveButtonCommand,value); }
        public DelegateCommand NegativeButtonCommand { get => _negativeButtonCommand ?? new DelegateCommand(() => CloseAction?.Invoke()); set => SetProperty(ref _negativeButtonCommand, value); }
        public string MessageBoxTitle { get => _messageBoxTitle; set => SetProperty(ref _messageBoxTitle, value); }
        public string Message { get => _message; set => SetProperty(ref _message, value); }
        public PackIconKind Icon { get => _icon; set => SetProperty(ref _icon,value); }
        public SolidColorBrush IconColor { get => _iconColor; set => SetProperty(ref _iconColor, value); }
        public string PositiveButtonText { get => _positiveButtonText; set => SetProperty(ref _positiveButtonText, value); }
        public string NegativeButtonText { get => _negativeButtonText; set => SetProperty(ref _negativeButtonText, value); }
        public SolidColorBrush PositiveButtonColor { get => _positiveButtonColor; set => SetProperty(ref _positiveButtonColor, value); }
        public SolidColorBrush NegativeButtonColor { get => _negativeButtonColor; set => SetProperty(ref _negativeButtonColor,value); }
        public bool ShowPositiveButton { get => _showPositiveButton; set => SetProperty(ref _showPositiveButton, value); }
        public bool ShowNegativeButton { get => _showNegativeButton; set => SetProperty(ref _showNegativeButton, value); }
        public bool ShowIcon { get => _showIcon; set => SetProperty(ref _showIcon, value); }
        public SolidColorBrush TitlebarColor { get => _titlebarColor; set => SetProperty(ref _titlebarColor, value); }
        
        #endregion

        #region Constructor
        /// <summary>
        /// The defaults are the Information icon, a hidden icon, both buttons shown, and every
        /// colour taken from the SecondaryHueMidColor resource. The colour cast throws if
        /// Application.Current or that Color resource is missing.
        /// </summary>
        public MaterialMessageBoxViewModel()
        {
            MessageBoxTitle = "Material Message Box";
            Message = "This is the default message of the message box. Please change it!";
            Icon = PackIconKind.Information;
            IconColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
            PositiveButtonText = "Okay";
            NegativeButtonText = "Cancel";
            PositiveButtonColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
            NegativeButtonColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
            ShowPositiveButton = true;
            ShowNegativeButton = true;
            ShowIcon = false;
            TitlebarColor = new SolidColorBrush((Color)Application.Current.Resources["SecondaryHueMidColor"]);
        }
        #endregion
        
    }
}
