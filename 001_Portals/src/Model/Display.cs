/*
 * Describes one display by device name, position, size and whether it is primary. DisplaySetup
 * keeps a list of these and stores them as XML.
 */
using System.Xml.Serialization;
using Portals.ViewModels;

namespace Portals.Model {
    public class Display {
        public string DeviceName { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public bool IsPrimary { get; set; }

        public bool Equals(Display otherDisplay) {
            return false;
        }

        public override string ToString() {
            return "";
        }
    }
}
