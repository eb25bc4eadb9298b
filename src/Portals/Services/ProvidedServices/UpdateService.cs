using AutoUpdaterDotNET;
using Portals.Static;
using Portals.Views;
using Prism.Commands;
using Prism.Ioc;
using System;
using System.Windows;

namespace Portals.Services.ProvidedServices {
    public class UpdateService {
        private ServiceProvider _serviceProvider;

        public UpdateService(ServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// manualCheck tells a user-started check apart from an automatic one; the optional command
        /// may be null. The feed is the one of the chosen release channel; a new version is
        /// downloaded at once when autoUpdate is set, and offered in the update window otherwise.
        /// Only a manual check reports that there is no update, or that the check failed.
        /// </summary>
        public void CheckForUpdate(bool manualCheck, bool autoUpdate, DelegateCommand autoUpdateValueChangedCommand = null) {
            void OnCheckForUpdate(UpdateInfoEventArgs args) {
                AutoUpdater.CheckForUpdateEvent -= OnCheckForUpdate;
                Application.Current.Dispatcher.Invoke(() => {
                    if (args.Error != null) {
                        Log.Warning($"Update check failed: {args.Error.Message}");
                        if (manualCheck)
                            _serviceProvider.MessageBoxService.ShowError("Update Check Failed", $"Portals could not check for updates.\n\n{args.Error.Message}");
                    }
                    else if (args.IsUpdateAvailable && autoUpdate) {
                        DownloadUpdate(args);
                    }
                    else if (args.IsUpdateAvailable) {
                        UpdateWindow updateWindow = ContainerLocator.Container.Resolve<UpdateWindow>();
                        updateWindow.SetUpdateData(args);
                        updateWindow.SetAutoUpdateChangeCommand(autoUpdateValueChangedCommand);
                        updateWindow.ShowDialog();
                    }
                    else if (manualCheck) {
                        _serviceProvider.MessageBoxService.ShowMessage("No Update Available", $"You are using the latest version ({args.InstalledVersion}).");
                    }
                });
            }

            AutoUpdater.CheckForUpdateEvent += OnCheckForUpdate;
            AutoUpdater.Start(Resources.ReleaseChannels[_serviceProvider.SettingsService.AppSettings.ReleaseChannel.Value]);
        }

        /// <summary>
        /// Once the installer is downloaded and started, Portals closes so it can be replaced.
        /// </summary>
        public void DownloadUpdate(UpdateInfoEventArgs args) {
            try {
                if (AutoUpdater.DownloadUpdate(args))
                    Application.Current.Shutdown();
            }
            catch (Exception e) {
                _serviceProvider.MessageBoxService.ShowError("Update Failed", $"Failed to download the update.\n\n{e.Message}");
            }
        }
    }
}
