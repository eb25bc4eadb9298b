/*
 * Builds the settings sub-page from its XAML through InitializeComponent, and does nothing else.
 */
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages.SettingsSubPages
{
    public partial class AppSettingsPage
    {
        public AppSettingsPage()
        {
            InitializeComponent();
        }
    }
}
