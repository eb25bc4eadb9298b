using Portals.Controls;
using Portals.Models;
using Portals.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for PortalWindow.xaml
    /// </summary>
    public partial class PortalWindow : Window
    {
        /// <summary>
        /// The view model is passed in, so each portal window gets its own instance instead of an
        /// auto-wired one.
        /// </summary>
        public PortalWindow( PortalWindowViewModel pwvm)
        {
            DataContext = pwvm;
            InitializeComponent();

            if (DataContext is PortalWindowViewModel)
            {
                PortalWindowViewModel pwvModel = DataContext as PortalWindowViewModel;

                // The view model asks for a drag or close through these events; DragMove only
                // works while a mouse button is down.
                pwvModel.DragMoveWindow += DragMove;
                pwvModel.Close += Close;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }
    }
}
