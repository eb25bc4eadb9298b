/*
 * Backs a borderless input dialog. The view binds the title, message, input box, button captions,
 * colours and visibility flags, and sends button clicks and titlebar drags to the commands here.
 * Whoever opens the dialog sets CloseAction to shut the window and may supply
 * PositiveButtonCommand, NegativeButtonCommand and InputChangedCommand to receive the outcome. The
 * view binds the "Local" commands. Each one closes the window through CloseAction where needed and
 * then forwards to the matching caller-supplied command. A null action or command is skipped, not
 * treated as an error.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
	class MaterialInputWindowViewModel:Bindable
	{
		/// <summary>
		/// Assigned by the code that creates the window. While it is null, the close and button
		/// commands still run but close nothing.
		/// </summary>
		public Action CloseAction;



		#region Commands
		private DelegateCommand _closeCommand;
		/// <summary>
		/// Created on first read and cached, so every binding shares the same command instance.
		/// </summary>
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
		/// The window is closed before the caller's command runs, so that command runs with the
		/// dialog already dismissed.
		/// </summary>
		void ExecutePositiveButtonCommandLocal()
		{
			CloseAction?.Invoke();
			PositiveButtonCommand?.Execute();
		}

		private DelegateCommand _negativeButtonCommandLocal;
		public DelegateCommand NegativeButtonCommandLocal =>
			_negativeButtonCommandLocal ?? (_negativeButtonCommandLocal = new DelegateCommand(ExecuteNegativeButtonCommandLocal));
		/// <summary>
		/// Same order as the positive button: close first, then run the caller's negative command
		/// if one was set.
		/// </summary>
		void ExecuteNegativeButtonCommandLocal()
		{
			CloseAction?.Invoke();
			NegativeButtonCommand?.Execute();
		}



		private DelegateCommand<string> _inputChangedCommandLocal;
		/// <summary>
		/// This getter does not cache: each read assigns and returns a new command. That command
		/// only forwards its string parameter to InputChangedCommand.
		/// </summary>
		public DelegateCommand<string> InputChangedCommandLocal =>
		_inputChangedCommandLocal = new DelegateCommand<string>(ExecuteInputChangedCommandLocal);
		void ExecuteInputChangedCommandLocal(string text)
		{
			InputChangedCommand?.Execute(text);
		}
		#endregion
		#region Buttons
		/// <summary>
		/// Supplied by the caller and run by PositiveButtonCommandLocal after closing. If it is
		/// left null, the positive button only closes the dialog.
		/// </summary>
		private DelegateCommand _positiveButtonCommand;
		public DelegateCommand PositiveButtonCommand
		{
			get { return _positiveButtonCommand; }
			set { SetProperty(ref _positiveButtonCommand, value); }// needed to assign the confirm method/action
		}

		private DelegateCommand _negativeButtonCommand;
		public DelegateCommand NegativeButtonCommand
		{
			get { return _negativeButtonCommand; }
			set { SetProperty(ref _negativeButtonCommand, value); }
		}

		/// <summary>
		/// Receives whatever text InputChangedCommandLocal is executed with. While it is null, that
		/// text is dropped.
		/// </summary>
		private DelegateCommand<string> _inputChangedCommand;
		public DelegateCommand<string> InputChangedCommand
		{
			get { return _inputChangedCommand; }
			set { SetProperty(ref _inputChangedCommand, value); }
		}
		#endregion
		#region Properties

		/// <summary>
		/// Starts as an empty string rather than null, so the bound box reads "" before anything is
		/// typed.
		/// </summary>
		private string _inputBoxText = string.Empty;
		public string InputBoxText
		{
			get { return _inputBoxText; }
			set { SetProperty(ref _inputBoxText, value); }
		}

		private string _messageBoxTitle = "Message";
		public string MessageBoxTitle
		{
			get { return _messageBoxTitle; }
			set { SetProperty(ref _messageBoxTitle, value); }
		}

		/// <summary>
		/// This default only shows when the caller never sets Message, which makes a missing setup
		/// visible in the dialog itself.
		/// </summary>
		private string _message = "This is a message, you are not supposed to see this, something went wrong";
		public string Message
		{
			get { return _message; }
			set { SetProperty(ref _message, value); }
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

		/// <summary>
		/// Both buttons start visible. Each flag is independent of whether the matching command was
		/// supplied.
		/// </summary>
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
		#endregion

		/// <summary>
		/// Looked up once, when the view model is constructed. Application.Current must exist and
		/// hold a SolidColorBrush under this key. A missing key makes FindResource throw, and any
		/// other resource type makes the cast throw.
		/// </summary>
		private SolidColorBrush _titlebarColor = (SolidColorBrush)Application.Current.FindResource("PrimaryHueDarkBrush");
		public SolidColorBrush TitlebarColor
		{
			get { return _titlebarColor; }
			set { SetProperty(ref _titlebarColor, value); }
		}

		private DelegateCommand<Window> _titlebarMouseMove;
		/// <summary>
		/// The window arrives as the command parameter, so the view model can move it without
		/// holding a reference of its own.
		/// </summary>
		public ICommand TitlebarMouseMove => _titlebarMouseMove ?? (_titlebarMouseMove = new DelegateCommand<Window>(ExecuteTitlebarMouseMove));

		void ExecuteTitlebarMouseMove(Window w)
		{
			// Window.DragMove throws unless the left mouse button is down, so moves without a
			// pressed button are ignored.
			if(Mouse.LeftButton == MouseButtonState.Pressed)
			{
				w.DragMove();
			}
		}
	}
}
