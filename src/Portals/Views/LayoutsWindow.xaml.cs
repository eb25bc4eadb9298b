using System.Windows;

namespace Portals.Views
{
    /// <summary>
    /// Saves, applies and deletes layouts; its view model is wired by the ViewModelLocator.
    /// </summary>
    public partial class LayoutsWindow : Window
    {
        public LayoutsWindow()
        {
            InitializeComponent();
        }
    }
}
