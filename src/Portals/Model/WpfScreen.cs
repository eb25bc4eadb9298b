using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using Screen = System.Windows.Forms.Screen;

namespace Portals.Model
{
    /// <summary>
    /// A monitor as WPF sees it: WinForms' Screen with its bounds in device-independent units, so
    /// they compare with window positions. Holds only the Screen, no WPF struct, so loading this
    /// type loads no WPF assembly.
    /// </summary>
    public class WpfScreen
    {
        private readonly Screen _screen;

        private WpfScreen(Screen screen)
        {
            _screen = screen;
        }

        public static IEnumerable<WpfScreen> AllScreens()
        {
            return Screen.AllScreens.Select(screen => new WpfScreen(screen));
        }

        public string DeviceName => _screen.DeviceName;

        public bool IsPrimary => _screen.Primary;

        public Rect DeviceBounds
        {
            get
            {
                // The system DPI; WPF's units are 1/96 inch.
                using Graphics graphics = Graphics.FromHwnd(System.IntPtr.Zero);
                double scaleX = 96.0 / graphics.DpiX, scaleY = 96.0 / graphics.DpiY;
                var bounds = _screen.Bounds;
                return new Rect(bounds.X * scaleX, bounds.Y * scaleY, bounds.Width * scaleX, bounds.Height * scaleY);
            }
        }
    }
}
