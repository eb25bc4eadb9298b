/*
 * Builds the application settings page control from its XAML markup, with no further state or
 * logic here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages.SettingsSubPages
{
    /// <summary>
    /// Interaction logic for AppSettingsPage.xaml
    /// </summary>
    public partial class AppSettingsPage : UserControl
    {
        public AppSettingsPage()
        {
            InitializeComponent();
        }
    }
}
