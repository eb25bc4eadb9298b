using System.Windows;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for LoadingWindow.xaml: shown while a stored licence is checked.
    /// </summary>
    public partial class LoadingWindow : Window
    {
        public LoadingWindow()
        {
            InitializeComponent();
        }
    }
}
