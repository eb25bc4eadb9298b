/*
 * Shows the app's styled dialogs: an input window, an error box, an information box, and a yes/no
 * box. Each method builds a fresh Material window on the UI thread through Dispatcher.Invoke, so
 * callers on any thread can use them. Callers block until a modal window closes, which
 * LayoutService relies on to read the user's yes/no choice. Each dialog sets its colours, icon and
 * button text, plays a system sound where shown, and then opens the window.
 */
using MaterialDesignThemes.Wpf;
using Portals.Views;
using Prism.Commands;
using System;
using System.Windows;
using System.Windows.Media;
using System.Media;
using Portals.Static;

namespace Portals.Services.ProvidedServices
{
    public class MessageBoxService
    {
        private ServiceProvider _serviceProvider;

        public MessageBoxService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// With modal true, the call returns only after the window closes. Otherwise it returns as
        /// soon as the window is shown. Null commands are left unset.
        /// </summary>
        public void ShowInputWindow(string title, string message, bool modal, Action<string> inputChangedCommand, string inputBoxText = null, Action<string> onWindowCloseCommand = null)
        {
            Application.Current.Dispatcher.Invoke(() => {
                MaterialInputWindow inputWindow = new MaterialInputWindow();
                inputWindow.setTitle(title);
                inputWindow.setMessage(message);
                inputWindow.setInputBoxText(inputBoxText);
                inputWindow.setTitlebarColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                // Only the negative button, labelled "Close", is visible.
                inputWindow.setPositiveButtonVisible(false);
                inputWindow.setNegativeButtonText("Close");
                inputWindow.setNegativeButtonColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                if (inputChangedCommand != null)
                    inputWindow.setInputChangedCommand(new DelegateCommand<string>(inputChangedCommand));

                if (onWindowCloseCommand != null)
                    inputWindow.setOnWindowClosedCommand(new DelegateCommand<string>(onWindowCloseCommand));

                if (modal)
                {
                    inputWindow.ShowDialog();
                }
                else
                {
                    inputWindow.Show();
                }
            });
        }

        public void ShowError(string title, string message)
        {
            Application.Current.Dispatcher.Invoke(() => {
                MaterialMessageBox messageBox = new MaterialMessageBox();
                messageBox.setTitle(title);
                messageBox.setMessage(message);
                messageBox.setTitlebarColor(new SolidColorBrush(Colors.DarkRed));
                messageBox.setIcon(PackIconKind.ErrorOutline);
                messageBox.setIconColor(new SolidColorBrush(Colors.DarkRed));
                // Only the "OK" button, on the negative side, is shown.
                messageBox.setPositiveButtonVisible(false);
                messageBox.setNegativeButtonText("OK");

                SystemSounds.Hand.Play();
                messageBox.ShowDialog();
            });
        }

        public void ShowMessage(string title, string message)
        {
            Application.Current.Dispatcher.Invoke(() => {
                MaterialMessageBox messageBox = new MaterialMessageBox();
                messageBox.setTitle(title);
                messageBox.setMessage(message);
                messageBox.setTitlebarColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                messageBox.setIcon(PackIconKind.InformationCircle);
                messageBox.setIconColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                // Only the positive "OK" button is shown.
                messageBox.setNegativeButtonVisible(false);
                messageBox.setPositiveButtonText("OK");
                messageBox.setPositiveButtonColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));

                SystemSounds.Beep.Play();
                messageBox.ShowDialog();
            });
        }

        /// <summary>
        /// Either action may be null; that button is then shown without a command attached. The
        /// caller waits until the dialog is closed.
        /// </summary>
        public void ShowYesNo(string title, string message, Action yesCommand, Action noCommand)
        {
            Application.Current.Dispatcher.Invoke(() => {
                MaterialMessageBox messageBox = new MaterialMessageBox();
                messageBox.setTitle(title);
                messageBox.setMessage(message);
                messageBox.setTitlebarColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                messageBox.setIcon(PackIconKind.InformationCircle);
                messageBox.setIconColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                messageBox.setPositiveButtonText("Yes");
                messageBox.setPositiveButtonColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                if (yesCommand != null)
                    messageBox.setPositiveButtonCommand(new DelegateCommand(yesCommand));
                messageBox.setNegativeButtonText("No");
                messageBox.setNegativeButtonColor(new SolidColorBrush(Color.FromRgb(34, 47, 62)));
                if (noCommand != null)
                    messageBox.setNegativeButtonCommand(new DelegateCommand(noCommand));

                SystemSounds.Beep.Play();
                messageBox.ShowDialog();
            });
        }
    }
}
