/*
 * Builds the welcome window from its XAML through InitializeComponent, and nothing more.
 */
using System.Windows;

namespace Portals.Views
{
    public partial class WelcomeWindow
    {
        public WelcomeWindow()
        {
            InitializeComponent();
        }
    }
}
