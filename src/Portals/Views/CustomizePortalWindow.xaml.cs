using Portals.ViewModels;
using System.Windows;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for CustomizePortalWindow.xaml
    /// </summary>
    public partial class CustomizePortalWindow : Window
    {
        /// <summary>
        /// The styling and behaviour pages bind to the portal's own view model, whose override
        /// toggles show, so each setting can be taken from the app defaults or set for this portal.
        /// </summary>
        public CustomizePortalWindow(PortalWindowViewModel portalWindowViewModel)
        {
            DataContext = portalWindowViewModel;
            InitializeComponent();
        }
    }
}
