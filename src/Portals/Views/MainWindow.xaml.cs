using System.ComponentModel;
using System.Windows;
using Portals.ViewModels;

namespace Portals.Views
{
    /// <summary>
    /// The one main window; it lives as long as the app. Closing it only hides it, and its tray
    /// icon shows it again or exits the app.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly System.Windows.Forms.NotifyIcon _trayIcon = new System.Windows.Forms.NotifyIcon
        {
            Icon = System.Drawing.SystemIcons.Application,
            Text = "Portals",
            Visible = true
        };

        public MainWindow()
        {
            InitializeComponent();
            var viewModel = (MainWindowViewModel)DataContext;
            _trayIcon.DoubleClick += (s, e) => viewModel.ShowWindowCommand.Execute(this);
            _trayIcon.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            _trayIcon.ContextMenuStrip.Items.Add(Properties.Resources.Open, null, (s, e) => viewModel.ShowWindowCommand.Execute(this));
            _trayIcon.ContextMenuStrip.Items.Add(Properties.Resources.Exit, null, (s, e) => viewModel.ExitApplicationCommand.Execute());
            Application.Current.Exit += (s, e) => _trayIcon.Dispose();
        }

        /// <summary>
        /// Hides instead of closing; on Application.Shutdown the cancel is ignored and it closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            ((MainWindowViewModel)DataContext).CloseWindowCommand.Execute(this);
        }
    }
}
