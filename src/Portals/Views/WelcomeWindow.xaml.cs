/*
 * Builds the welcome window and, when the XAML supplies a WelcomeWindowViewModel as its
 * DataContext, lets that view model close the window through its CloseWindow event.
 */
using Portals.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Portals.Views
{
    /// <summary>
    /// Interaction logic for WelcomeWindow.xaml
    /// </summary>
    public partial class WelcomeWindow : Window
    {
        public WelcomeWindow()
        {
            InitializeComponent();

            if( DataContext is WelcomeWindowViewModel )
            {
                (DataContext as WelcomeWindowViewModel).CloseWindow += Close;
            }
        }
    }
}
