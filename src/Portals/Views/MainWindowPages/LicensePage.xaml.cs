using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages
{
    /// <summary>
    /// Interaction logic for LicensePage.xaml
    /// </summary>
    public partial class LicensePage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in its bound view model.
        /// </summary>
        public LicensePage()
        {
            InitializeComponent();
        }
    }
}
