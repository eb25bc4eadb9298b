/*
 * Offers three one-call helpers that build a MyMaterialMessageBox through its chained setters and
 * show it modally, so callers block until it closes. Each colours its buttons with the
 * PrimaryHueDarkBrush application resource, which FindResource requires to exist. The yes/no box
 * wires both buttons to the caller's commands, while the message and error boxes hide the second
 * button. The error box adds an alert icon and a dark red title bar.
 */
using PortalsMVVM.View;
using System.Media;
using System.Windows.Media;

namespace PortalsMVVM.Domain.Utils
{
    internal class DialogHandler
    {
        public static void ShowMaterialYesNoDialog(string message, string title, System.Windows.Input.ICommand yesCommand, System.Windows.Input.ICommand noCommand)
        {
            new MyMaterialMessageBox().setTitle(title).setMessage(message).setPositiveButtonCommand(yesCommand).setNegativeButtonCommand(noCommand).setPositiveButtonText("YES").setNegativeButtonText("NO").setPositiveButtonColor((SolidColorBrush)System.Windows.Application.Current.FindResource("PrimaryHueDarkBrush")).setNegativeButtonColor((SolidColorBrush)System.Windows.Application.Current.FindResource("PrimaryHueDarkBrush")).setIcon(MaterialDesignThemes.Wpf.PackIconKind.Help).setIconColor(new SolidColorBrush(Colors.CornflowerBlue)).ShowDialog();
        }

        public static void ShowMaterialMessageBox(string message, string title)
        {
            new MyMaterialMessageBox().setTitle(title).setMessage(message).setNegativeButtonVisible(false).setPositiveButtonText("OK").setPositiveButtonColor((SolidColorBrush)System.Windows.Application.Current.FindResource("PrimaryHueDarkBrush")).setIcon(MaterialDesignThemes.Wpf.PackIconKind.Help).setIconColor(new SolidColorBrush(Colors.CornflowerBlue)).ShowDialog();
        }

        public static void ShowMaterialErrorBox(string message, string title)
        {
            // The sound plays before the dialog opens, because ShowDialog blocks until it closes.
            SystemSounds.Exclamation.Play();
            new MyMaterialMessageBox().setTitle(title).setMessage(message).setNegativeButtonVisible(false).setPositiveButtonText("OK").setPositiveButtonColor((SolidColorBrush)System.Windows.Application.Current.FindResource("PrimaryHueDarkBrush")).setIcon(MaterialDesignThemes.Wpf.PackIconKind.Alert).setIconColor(new SolidColorBrush(Colors.DarkRed)).setTitlebarColor(new SolidColorBrush(Colors.DarkRed)).ShowDialog();
        }
    }
}
