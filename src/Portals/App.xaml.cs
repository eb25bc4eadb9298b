using System;
using System.Windows;
using Portals.Model;
using Portals.Services;
using Portals.ViewModels;
using Portals.Views;
using Prism.Ioc;

namespace Portals
{
    /// <summary>
    /// The start: creates the one ServiceProvider, registers it and the windows with the container
    /// (view models are built from it by the ViewModelLocator) and shows the splash screen, whose
    /// loaded command initialises the app. The app runs until Exit calls Shutdown.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ServiceProvider serviceProvider = new ServiceProvider();
            Container container = ContainerLocator.Container;
            container.RegisterInstance(serviceProvider);
            container.RegisterSingleton<MainWindow>();
            container.Register<DisplaySetupsWindow>();
            container.Register<LayoutsWindow>();
            container.Register<WelcomeWindow>();
            container.Register<UpdateWindow>();
            container.RegisterInstance<Func<PortalItem, PortalWindowViewModel, PortalItemViewModel>>((item, vm) => new PortalItemViewModel(item, vm, serviceProvider));
            new Views.SplashScreen().Show();
        }
    }
}
