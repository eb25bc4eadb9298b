/*
 * Builds the splash screen window from its XAML markup; no state or behaviour is added here.
 */
using Portals.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
    }
}
