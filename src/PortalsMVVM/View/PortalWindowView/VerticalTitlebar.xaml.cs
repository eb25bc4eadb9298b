using System.Windows.Controls;

namespace PortalsMVVM.View.PortalWindowView
{
    /// <summary>
    /// Interaction logic for VerticalTitleBar.xaml
    /// </summary>
    public partial class VerticalTitlebar : DockPanel
    {
        /// <summary>
        /// Only loads the XAML layout; there is no further code-behind.
        /// </summary>
        public VerticalTitlebar()
        {
            InitializeComponent();
        }
    }
}
