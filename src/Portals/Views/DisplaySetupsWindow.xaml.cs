using System.Windows;

namespace Portals.Views
{
    /// <summary>
    /// Saves, links to layouts and deletes display setups; its view model is wired by the
    /// ViewModelLocator.
    /// </summary>
    public partial class DisplaySetupsWindow : Window
    {
        public DisplaySetupsWindow()
        {
            InitializeComponent();
        }
    }
}
