/*
 * Builds the sub-page from its XAML through InitializeComponent, with no other logic.
 */
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages.SettingsSubPages
{
    public partial class StylingPage
    {
        public StylingPage()
        {
            InitializeComponent();
        }
    }
}
