using Portals.ViewModels;
using System.Windows;
using System.Windows.Media.Effects;

namespace Portals.Views
{
    public partial class SplashScreen
    {

        /// <summary>
        /// The version string is passed to the view model for display.
        /// </summary>
        public SplashScreen(string version)
        {
            InitializeComponent();

            DataContext = new SplashScreenViewModel(version);

            // Dropping the effects on close keeps them from costing rendering time after the
            // splash is gone.
            Closed += (sender, args) =>
            {
                //When the splashscreen closes remove the effects on that so that they don't cause lag
                Effect = null;
                Log.Effect = null;
            };
        }
    }
}
