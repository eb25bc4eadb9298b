/*
 * Code-behind for a grid-based list box view of a portal window; its constructor only loads the
 * layout defined in markup.
 */
using System.Windows;
using System.Windows.Controls;
using PortalsMVVM.Domain.Utils;
using PortalsMVVM.ViewModel.PortalWindow;

namespace PortalsMVVM.View.PortalWindowView
{
    /// <summary>
    /// Interaction logic for PortalWindowListBox.xaml
    /// </summary>
    public partial class PortalWindowListBox : Grid
    {
        public PortalWindowListBox()
        {
            InitializeComponent();
        }
    }
}
