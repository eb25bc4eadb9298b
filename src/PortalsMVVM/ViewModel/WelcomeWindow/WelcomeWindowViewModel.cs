/*
 * Drives the welcome window: two commands open web pages through the shell, two just invoke
 * CloseAction, and one activates a license key. Activation checks the key through LicenseHandler,
 * stores it in GlobalSettings on success and sets IsLoading to true for the duration of the check.
 * The owning window must assign CloseAction before any closing command fires.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Windows.Input;
using PortalsMVVM.Domain.Utils;
using Microsoft.AppCenter.Analytics;

namespace PortalsMVVM.ViewModel.WelcomeWindow
{
    public class WelcomeWindowViewModel : BindableBase
    {
        public Action CloseAction;

        #region Commands
        public ICommand CloseCommand { get; private set; }
        public ICommand ActivateLicenseCommand { get; private set; }
        public ICommand ContinueWithoutLicenseCommand { get; private set; }
        public ICommand GetLicenseCommand { get; private set; }

        public ICommand OpenPrivacyPolicyCommand { get; private set; }


        #endregion


        public WelcomeWindowViewModel()
        {
            InitializeCommands();
        }

        #region Private Fields

        private bool _isLoading = false;

        #endregion

        #region Private Methods

        private void InitializeCommands()
        {
            CloseCommand = new DelegateCommand(OnCloseClicked);
            ActivateLicenseCommand = new DelegateCommand<string>(OnActivateLicenseClicked);
            ContinueWithoutLicenseCommand = new DelegateCommand(OnContinueWithoutLicenseClicked);
            GetLicenseCommand = new DelegateCommand(OnGetLicenseClicked);
            OpenPrivacyPolicyCommand = new DelegateCommand(OnOpenPrivacyPolicy);
        }


        private void OnOpenPrivacyPolicy()
        {
            // UseShellExecute lets the operating system shell open the address with its default
            // handler instead of treating it as an executable.
            Process.Start(new ProcessStartInfo("https://developer-site.example/privacy") { UseShellExecute = true });
        }

        private void OnCloseClicked()
        {
            CloseAction();
        }

        private void OnGetLicenseClicked()
        {
            Process.Start(new ProcessStartInfo("https://product-site.example/") { UseShellExecute = true });
        }

        private void OnContinueWithoutLicenseClicked()
        {
            CloseAction();
        }

        /// <summary>
        /// Being async void, the command returns to its caller at the first await. A licensed
        /// install only gets a notice and a blank or whitespace key only gets an error; otherwise a
        /// true check marks the install licensed, stores the key and closes, a false check reports
        /// an invalid key, and any exception is reported as a connection failure.
        /// </summary>
        private async void OnActivateLicenseClicked(string licenseKey)
        {
            if (!GlobalSettings.Instance.IsLicensed)
            {
                if (string.IsNullOrWhiteSpace(licenseKey))
                {
                    DialogHandler.ShowMaterialErrorBox("Enter a license key!", "License Key Error");
                }
                else
                {
                    IsLoading = true;

                    try
                    {
                        if (await LicenseHandler.CheckLicense(licenseKey, true))
                        {
                            Analytics.TrackEvent("License Activated");

                            GlobalSettings.Instance.IsLicensed = true;
                            GlobalSettings.Instance.LicenseKey = licenseKey;
                            CloseAction();
                        }
                        else
                        {
                            DialogHandler.ShowMaterialErrorBox("Invalid License Key.", "License Error");
                        }
                    }
                    catch (Exception e)
                    {
                        DialogHandler.ShowMaterialErrorBox("Failed to connect to license server." +
                                                           "\n\n Are you connected to the internet?", "License Error");
                    }

                    // Reached after the success, rejection and exception paths alike, since the
                    // catch handles every exception from the try block.
                    IsLoading = false;
                }
            }
            else
            {
                DialogHandler.ShowMaterialMessageBox("You are already licensed!", "Already Licensed");
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value actually changes, so setting true
        /// twice notifies once.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        #endregion
    }


}
