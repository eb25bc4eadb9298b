/*
 * Holds a font's weight and stretch as ints and its style as a string. Two static methods take or
 * return a WPF FamilyTypeface.
 */
using System.Windows;
using System.Windows.Media;

namespace Portals.Model {
    public class FontSettings {
        public int Weight { get; set; }
        public string Style { get; set; }
        public int Stretch { get; set; }

        public static FontSettings fromFamilyTypeface(
            FamilyTypeface familyTypeface) {
            return new FontSettings();
        }

        public static FamilyTypeface toFamilyTypeface(FontSettings fontSettings) {
            return new FamilyTypeface();
        }
    }
}
