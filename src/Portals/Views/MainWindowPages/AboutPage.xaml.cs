using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages
{
    /// <summary>
    /// Interaction logic for AboutPage.xaml
    /// </summary>
    public partial class AboutPage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in its bound view model.
        /// </summary>
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
