/*
 * Builds the portal behaviour settings page from its XAML markup; the constructor only calls
 * InitializeComponent and adds nothing else.
 */
using Portals.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages.SettingsSubPages
{
    /// <summary>
    /// Interaction logic for PortalBehaviourPage.xaml
    /// </summary>
    public partial class PortalBehaviourPage : UserControl
    {
        public PortalBehaviourPage()
        {
            InitializeComponent();
        }
    }
}
