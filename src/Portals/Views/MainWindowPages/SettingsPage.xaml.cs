using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages
{
    /// <summary>
    /// Interaction logic for SettingsPage.xaml
    /// </summary>
    public partial class SettingsPage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in its bound view model.
        /// </summary>
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
