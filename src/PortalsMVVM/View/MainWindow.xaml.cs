using System.Windows;
using Microsoft.Win32;
using PortalsMVVM.ViewModel.MainWindow;

namespace PortalsMVVM
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// True while the displays are being reconfigured, so portals do not store sizes measured
        /// against a screen that is about to change.
        /// </summary>
        public static bool displaySettingsChanging;

        public MainWindow()
        {
            DataContext = new MainWindowViewModel();
            SystemEvents.DisplaySettingsChanging += (s, e) => displaySettingsChanging = true;
            SystemEvents.DisplaySettingsChanged += (s, e) => displaySettingsChanging = false;
            InitializeComponent();
        }
    }
}
