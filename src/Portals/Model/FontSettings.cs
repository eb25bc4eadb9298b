/*
 * Stores a typeface as plain values (an OpenType weight number, a style name and an OpenType
 * stretch number) and converts between that form and a WPF FamilyTypeface. fromFamilyTypeface
 * writes the style with FontStyle.ToString, and toFamilyTypeface looks that name up again among
 * the FontStyles properties.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Portals.Model
{
    public class FontSettings
    {
        public int Weight { get; set; }

        public string Style { get; set; }

        public int Stretch { get; set; }

        private FontSettings()
        {
        }
        public FontSettings(int weight, string style, int stretch)
        {
            Weight = weight;
            Style = style;
            Stretch = stretch;
        }

        public static FontSettings fromFamilyTypeface(FamilyTypeface familyTypeface)
        {
            if (familyTypeface == null)
            {
                // A null typeface gives normal weight, style and stretch, 400 and 5 being the
                // OpenType values for normal.
                return new FontSettings(400, FontStyles.Normal.ToString(), 5);
            }

            return new FontSettings(familyTypeface.Weight.ToOpenTypeWeight(), familyTypeface.Style.ToString(), familyTypeface.Stretch.ToOpenTypeStretch());
        }

        public static FamilyTypeface toFamilyTypeface(FontSettings fontSettings)
        {
            if (fontSettings == null)
            {
                return null;
            }

            FamilyTypeface familyTypeface = new FamilyTypeface();

            familyTypeface.Weight = FontWeight.FromOpenTypeWeight(fontSettings.Weight);
            familyTypeface.Stretch = FontStretch.FromOpenTypeStretch(fontSettings.Stretch);

            try
            {
                // The lookup ignores case, so "italic" finds FontStyles.Italic. An unknown name
                // makes GetProperty return null, GetValue then throws, and the catch falls back to
                // Normal.
                FontStyle fontStyle = (FontStyle)typeof(FontStyles).GetProperty(fontSettings.Style, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).GetValue(null);
                familyTypeface.Style = fontStyle;
            }
            catch (Exception)
            {
                familyTypeface.Style = FontStyles.Normal;
            }

            return familyTypeface;
        }
    }
}
