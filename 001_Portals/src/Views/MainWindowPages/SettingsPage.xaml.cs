/*
 * Builds the page from its XAML through InitializeComponent, with no other logic.
 */
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages
{
    public partial class SettingsPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
