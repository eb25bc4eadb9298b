/*
 * Backs a borderless message box showing a title, a message, an optional icon with its colour, and
 * up to two buttons with their captions and colours. The opener sets CloseAction to shut the
 * window and may supply PositiveButtonCommand and NegativeButtonCommand. The view binds the
 * "Local" button commands. These close through CloseAction first and then run the caller's
 * command, skipping either step when the delegate is null. Unlike the input dialog, it has no text
 * entry and no command for dragging the window.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using Portals.Utils;
using Prism.Commands;


namespace Portals.ViewModels
{
	public class MaterialMessageBoxViewModel : Bindable
	{
		#region Declarations
		/// <summary>
		/// Stays null until the opener assigns it. Until then, the close and button commands close
		/// nothing.
		/// </summary>
		public Action CloseAction;
		private DelegateCommand _closeCommand;
		public DelegateCommand CloseCommand =>
			_closeCommand ?? (_closeCommand = new DelegateCommand(ExecuteCloseCommand));
		void ExecuteCloseCommand()
		{
			CloseAction?.Invoke();
		}

		private DelegateCommand _positiveButtonCommandLocal;
		public DelegateCommand PositiveButtonCommandLocal =>
			_positiveButtonCommandLocal ?? (_positiveButtonCommandLocal = new DelegateCommand(ExecutePositiveButtonCommandLocal));
		/// <summary>
		/// Closing comes before the caller's command, so that command runs with the dialog already
		/// gone. With no command set, the button only closes.
		/// </summary>
		void ExecutePositiveButtonCommandLocal()
		{
			CloseAction?.Invoke();
			PositiveButtonCommand?.Execute();
		}

		private DelegateCommand _negativeButtonCommandLocal;
		public DelegateCommand NegativeButtonCommandLocal =>
			_negativeButtonCommandLocal ?? (_negativeButtonCommandLocal = new DelegateCommand(ExecuteNegativeButtonCommandLocal));
		void ExecuteNegativeButtonCommandLocal()
		{
			CloseAction?.Invoke();
			NegativeButtonCommand?.Execute();
		}
		#region Buttons
		private DelegateCommand _positiveButtonCommand;
		public DelegateCommand PositiveButtonCommand
		{
			get { return _positiveButtonCommand; }
			set { SetProperty(ref _positiveButtonCommand, value); }// needed to assign the confirm method/action
		}

		/// <summary>
		/// Optional. When it is null, NegativeButtonCommandLocal still closes the window.
		/// </summary>
		private DelegateCommand _negativeButtonCommand;
		public DelegateCommand NegativeButtonCommand
		{
			get { return _negativeButtonCommand; }
			set { SetProperty(ref _negativeButtonCommand, value); }
		}
		#endregion
		#region Properties

		private string _messageBoxTitle = "Message";
		public string MessageBoxTitle
		{
			get { return _messageBoxTitle; }
			set { SetProperty(ref _messageBoxTitle, value); }
		}

		/// <summary>
		/// Appears only if the caller never sets Message, so a dialog opened without a message says
		/// so.
		/// </summary>
		private string _message = "This is a message, you are not supposed to see this, something went wrong";
		public string Message
		{
			get { return _message; }
			set { SetProperty(ref _message, value); }
		}

		/// <summary>
		/// Icon and IconColor are independent. Changing only the icon keeps the default cornflower
		/// blue unless IconColor is also set.
		/// </summary>
		private PackIconKind _icon = PackIconKind.InformationOutline;
		public PackIconKind Icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value); }
		}

		private SolidColorBrush _iconColor = new SolidColorBrush(Colors.CornflowerBlue);
		public SolidColorBrush IconColor						
		{
			get { return _iconColor; }
			set { SetProperty(ref _iconColor, value); }
		}

		private string _positiveButtonText = "Yes";
		public string PositiveButtonText
		{
			get { return _positiveButtonText; }
			set { SetProperty(ref _positiveButtonText, value); }
		}

		private string _negativeButtonText = "No";
		public string NegativeButtonText
		{
			get { return _negativeButtonText; }
			set { SetProperty(ref _negativeButtonText, value); }
		}

		private SolidColorBrush _positiveButtonColor = new SolidColorBrush(Colors.DarkGreen);
		public SolidColorBrush PositiveButtonColor
		{
			get { return _positiveButtonColor; }
			set { SetProperty(ref _positiveButtonColor, value); }
		}

		private SolidColorBrush _negativeButtonColor = new SolidColorBrush(Colors.DarkRed);
		public SolidColorBrush NegativeButtonColor
		{
			get { return _negativeButtonColor; }
			set { SetProperty(ref _negativeButtonColor, value); }
		}

		private bool _showPositiveButton = true;
		public bool ShowPositiveButton
		{
			get { return _showPositiveButton; }
			set { SetProperty(ref _showPositiveButton, value); }
		}
		
		private bool _showNegativeButton = true;
		public bool ShowNegativeButton
		{
			get { return _showNegativeButton; }
			set { SetProperty(ref _showNegativeButton, value); }
		}
		
		/// <summary>
		/// Hides the icon without touching Icon, so the chosen kind is kept if the icon is shown
		/// again.
		/// </summary>
		private bool _showIcon = true;
		public bool ShowIcon
		{
			get { return _showIcon; }
			set { SetProperty(ref _showIcon, value); }
		}
		#endregion

		/// <summary>
		/// Read from application resources when the view model is constructed. Application.Current
		/// must be set and the resource must be a SolidColorBrush, otherwise FindResource or the
		/// cast throws.
		/// </summary>
		private SolidColorBrush _titlebarColor = (SolidColorBrush)Application.Current.FindResource("PrimaryHueDarkBrush");
		public SolidColorBrush TitlebarColor
		{
			get { return _titlebarColor; }
			set { SetProperty(ref _titlebarColor, value); }
		}
		#endregion
	}
}
