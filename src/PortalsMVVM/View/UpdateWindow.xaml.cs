/*
 * Hosts the update prompt, building its view model from the update arguments and the main window
 * view model before the markup loads.
 */
using AutoUpdaterDotNET;
using PortalsMVVM.ViewModel;
using PortalsMVVM.ViewModel.UpdateWindow;
using System.Windows;

namespace PortalsMVVM.View
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        public UpdateWindow(UpdateInfoEventArgs args, ViewModel.MainWindow.MainWindowViewModel mainWindowViewModel)
        {
            DataContext = new UpdateWindowViewModel(args, mainWindowViewModel);
            InitializeComponent();

            // The window's own Close becomes the close callback unless one was already assigned.
            if (((UpdateWindowViewModel)DataContext).CloseAction == null)
                ((UpdateWindowViewModel)DataContext).CloseAction = Close;
        }
    }
}
