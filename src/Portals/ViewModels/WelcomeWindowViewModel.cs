/*
 * Backs the welcome window with three actions: closing it, opening the product website in the
 * default browser, and checking a license key. The key check rejects blank input and stops if the
 * shared license is already marked licensed. Otherwise it asks the license service to check the
 * trimmed key. A valid response marks the license licensed, stores and saves the key, then closes
 * the window; any other response shows an error.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Portals.Services;
using Portals.Services.ProvidedServices;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    public class WelcomeWindowViewModel : Bindable
    {
        public Action CloseWindow;

        private ServiceProvider _serviceProvider;

        private DelegateCommand _closeWindowCommand;
        private DelegateCommand _getLicenseCommand;
        private DelegateCommand<String> _checkLicenseCommand;

        public WelcomeWindowViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public DelegateCommand CloseWindowCommand => _closeWindowCommand ??= new DelegateCommand(ExecuteCloseWindowCommand);

        private void ExecuteCloseWindowCommand()
        {
            CloseWindow?.Invoke();
        }

        public DelegateCommand GetLicenseCommand => _getLicenseCommand ??= new DelegateCommand(ExecuteGetLicenseCommand);

        private void ExecuteGetLicenseCommand()
        {
            // UseShellExecute must be true for a web address to open in the default browser on
            // .NET Core and later.
            Process.Start(new ProcessStartInfo("https://portals.example/") { UseShellExecute = true });
        }

        public DelegateCommand<String> CheckLicenseCommand => _checkLicenseCommand ??= new DelegateCommand<String>(ExecuteCheckLicenseCommand);

        /// <summary>
        /// As an async void handler, it catches every exception from the check locally, so the user
        /// sees no message in that case.
        /// </summary>
        private async void ExecuteCheckLicenseCommand(String key)
        {
            if (String.IsNullOrWhiteSpace(key))
            {
                _serviceProvider.MessageBoxService.ShowMessage("Enter a License Key", "You need to enter a license key first!");
                return;
            }

            // A license already marked licensed ends the check with the same message, whether or
            // not a key is stored.
            if (_serviceProvider.SettingsService.License.IsLicensed && !String.IsNullOrWhiteSpace(_serviceProvider.SettingsService.License.LicenseKey))
            {
                _serviceProvider.MessageBoxService.ShowMessage("Already Licensed", "You are already licensed!");
                return;
            }

            if (_serviceProvider.SettingsService.License.IsLicensed)
            {
                _serviceProvider.MessageBoxService.ShowMessage("Already Licensed", "You are already licensed!");
                return;
            }

            try
            {
                // The key is trimmed both for the check and for storage, so surrounding spaces
                // never reach the saved license.
                if (await _serviceProvider.LicenseService.CheckLicense(key.Trim(), false) == LicenseCheckResponse.LICENSE_VALID)
                {
                    _serviceProvider.SettingsService.License.IsLicensed = true;
                    _serviceProvider.SettingsService.License.LicenseKey = key.Trim();

                    // The license is saved before the window closes, so the result persists even
                    // if nothing else saves it.
                    _serviceProvider.SerializerService.SaveLicense(_serviceProvider.SettingsService.License);

                    CloseWindow?.Invoke();
                }
                else
                {
                    _serviceProvider.MessageBoxService.ShowError("Invalid License Key", "The license key you provided was invalid.");
                }
            }
            catch
            {
            }
        }
    }
}
