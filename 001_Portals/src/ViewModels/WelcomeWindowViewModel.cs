using Portals.Utils;
using Portals.Services;
using Prism.Commands;
using MaterialDesignThemes.Wpf;
using System;
using Portals.Services.ProvidedServices;

namespace Portals.ViewModels
{
    /// <summary>
    /// View model for the welcome window
    /// </summary>
    public class WelcomeWindowViewModel : Bindable
    {
        /// <summary>
        /// No-op default until the view assigns a close action.
        /// </summary>
        public Action CloseWindow = () => { };

        public WelcomeWindowViewModel(ServiceProvider serviceProvider)
        {
            // Commands
            // Close the window
            CloseWindowCommand = new(() => CloseWindow());

            // Open the web browser to purchase the product
            GetLicenseCommand = new(() => 
            {
                // Open website
                ThreadHandler.RunWebsiteTask(System.Diagnostics.Process.Start, $@"{Settings.WebsiteBaseUrl}?page_id={Settings.WebsiteBuyPageId}");


                // Replace the content on the snackbar
                ((serviceProvider.PortalSecondaryWindows[1] as Views.WelcomeWindow).WelcomeSnackbar.MessageQueue as SnackbarMessageQueue)?.Enqueue(
                "Thanks for your purchase! Enter your license key in this app or check your Brilevex account to view your keys.", null, null, null, false, false, TimeSpan.FromSeconds(5));



                // Close window
                CloseWindow();
            });

            // Validate a user's license
            CheckLicenseCommand = new(async key =>
            {
                // If the key isn't empty
                if (key != "")
                {
                    // The response may be null; the success check guards against it with the
                    // null-conditional.
                    LicenseCheckResponse response = await Settings.APIHandler.ActivateLicenseKeyAsync(key);
                    // The window closes only on success; the snackbar message is shown either way.
                    if (response?.ResponseStatus == ResponseStatuses.Success)
                    {
                        // Close the window
                        CloseWindow();
                    }

                    // Replace the content on the snackbar
                    ((serviceProvider.PortalSecondaryWindows[1] as Views.WelcomeWindow).WelcomeSnackbar.MessageQueue as SnackbarMessageQueue)?.Enqueue(
                    response.ResponseMessage, null, null, null, false, false, TimeSpan.FromSeconds(5));
                }
            });
        }

        public DelegateCommand CloseWindowCommand { get; }
        public DelegateCommand GetLicenseCommand { get; }
        public DelegateCommand<string> CheckLicenseCommand { get; }
    }
}
