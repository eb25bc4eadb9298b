/*
 * Backs the splash window. When the window reports it has loaded, app initialization starts
 * through the app manager service, and the window closes only from the completion callback that
 * initialization invokes. LoadingText starts as "Loading..." and raises a change notification when
 * set.
 */
using System.Windows;
using Portals.Services;
using Portals.Utils;
using Prism.Commands;

namespace Portals.ViewModels
{
    class SplashScreenViewModel : Bindable
    {
        private string _loadingText = "Loading...";
        private ServiceProvider _serviceProvider;

        private DelegateCommand<Window> _splashScreenLoadedCommand;
        public SplashScreenViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public string LoadingText
        {
            get { return _loadingText; }
            set
            {
                SetProperty(ref _loadingText, value);
            }
        }

        /// <summary>
        /// The command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public DelegateCommand<Window> SplashScreenLoadedCommand => _splashScreenLoadedCommand ??= new DelegateCommand<Window>(ExecuteSplashScreenLoadedCommand);

        /// <summary>
        /// The window arrives as the command parameter and stays open until InitializeApp calls the
        /// callback that closes it.
        /// </summary>
        private void ExecuteSplashScreenLoadedCommand(Window w)
        {
            //loaded the window.. commence load steps..
            _serviceProvider.AppManagerService.InitializeApp(() =>
            {
                w.Close();
            });

        }
    }
}
