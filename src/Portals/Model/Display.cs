/*
 * Snapshots one screen's device name, device bounds and primary flag, and compares two snapshots
 * by geometry and primary flag. ToString renders a snapshot as one readable line.
 */
using System.Windows;

namespace Portals.Model
{
    public class Display
    {
        public string DeviceName { get; set; }

        public double X { get; set; }
        public double Y { get; set; }

        public double Width { get; set; }
        public double Height { get; set; }

        public bool IsPrimary { get; set; }

        private Display()
        {
        }

        /// <summary>
        /// Values are copied once, so later changes to the screen do not show up in this snapshot.
        /// </summary>
        public Display(WpfScreen screen)
        {
            DeviceName = screen.DeviceName;
            X = screen.DeviceBounds.X;
            Y = screen.DeviceBounds.Y;
            Width = screen.DeviceBounds.Width;
            Height = screen.DeviceBounds.Height;
            IsPrimary = screen.IsPrimary;
        }

        /// <summary>
        /// DeviceName is left out, so displays with the same position, size and primary flag match
        /// even if named differently. This overload does not replace object.Equals or GetHashCode,
        /// and a null argument throws.
        /// </summary>
        public bool Equals(Display otherDisplay)
        {
            if (X == otherDisplay.X
                && Y == otherDisplay.Y
                && Width == otherDisplay.Width
                && Height == otherDisplay.Height
                && IsPrimary == otherDisplay.IsPrimary)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            return $"{DeviceName}: Pos({X}, {Y}), Size({Width}, {Height}), IsPrimary({IsPrimary})";
        }
    }
}
