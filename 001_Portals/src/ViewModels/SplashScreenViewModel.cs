/*
 * On splash window load, starts a background thread that runs the local update, passing a callback
 * that switches the loading text to an updating message, then shows the loading text and builds
 * the main window.
 */
using Portals.Utils;
using Prism.Commands;
using System.Threading;
using System.Windows;

namespace Portals.ViewModels
{
    internal class SplashScreenViewModel : Bindable
    {
        public SplashScreenViewModel(Services.ServiceProvider serviceProvider)
        {
            SplashScreenLoadedCommand = new(window => 
            {
                // The work runs off the UI thread, but the main window is created through the
                // dispatcher because WPF windows must be created on the UI thread.
                new Thread(() => 
                {
                    // Upadte the stuff if needed
                    Settings.APIHandler.DoLocalUpdate(() => LoadingText = "Updating local files...");

                    // Set the text
                    LoadingText = "Loading portals...";

                    // Load everything
                    Application.Current.Dispatcher.Invoke(() => serviceProvider.MainWindow = new());
                }).Start();
            });
        }

        private string _loadingText = "Loading portals...";
        public string LoadingText { get => _loadingText; set => SetProperty(ref _loadingText, value); }

        public DelegateCommand<Window> SplashScreenLoadedCommand { get; }
    }
}
