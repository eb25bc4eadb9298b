using System.Windows;
using System.Windows.Controls;

namespace Portals.Views.MainWindowPages
{
    /// <summary>
    /// Interaction logic for FeedbackPage.xaml
    /// </summary>
    public partial class FeedbackPage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in its bound view model.
        /// </summary>
        public FeedbackPage()
        {
            InitializeComponent();
        }
    }
}
