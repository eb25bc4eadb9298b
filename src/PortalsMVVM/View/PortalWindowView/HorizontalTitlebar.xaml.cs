/*
 * Code-behind for a horizontal title bar panel; its constructor only loads the layout defined in
 * markup.
 */
using System.Windows.Controls;
using PortalsMVVM.View.PortalWindowView;

namespace PortalsMVVM.View.PortalWindowView
{
    /// <summary>
    /// Interaction logic for HorizontalTitleBar.xaml
    /// </summary>
    public partial class HorizontalTitlebar : DockPanel
    {
        public HorizontalTitlebar()
        {
            InitializeComponent();
        }
    }
}
