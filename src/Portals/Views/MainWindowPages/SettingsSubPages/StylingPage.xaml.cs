using System.Windows.Controls;

namespace Portals.Views.MainWindowPages.SettingsSubPages
{
    /// <summary>
    /// Interaction logic for StylingPage.xaml
    /// </summary>
    public partial class StylingPage : UserControl
    {
        /// <summary>
        /// Builds the named elements declared in the XAML, so nothing on this page can be touched
        /// before this call.
        /// </summary>
        public StylingPage()
        {
            InitializeComponent();
        }
    }
}
