/*
 * Builds the home page user control from its XAML markup and holds no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Portals.Controls;

namespace Portals.Views.MainWindowPages
{
    /// <summary>
    /// Interaction logic for HomePage.xaml
    /// </summary>
    public partial class HomePage : UserControl
    {
        public HomePage()
        {
            InitializeComponent();
        }
    }
}
