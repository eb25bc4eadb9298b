using System;
using System.Windows;
using System.Windows.Media;

namespace PortalsMVVM.Globals
{
    /// <summary>
    /// A font face stored as plain numbers and a style name, so it can be saved and rebuilt into a
    /// WPF FamilyTypeface.
    /// </summary>
    public class MyFontTypeFace
    {
        public int Weight { get; set; }
        public string Style { get; set; }
        public int Stretch { get; set; }

        public MyFontTypeFace(int weight, string style, int stretch)
        {
            Weight = weight;
            Style = style;
            Stretch = stretch;
        }

        public static MyFontTypeFace fromFamilyTypeface(FamilyTypeface familyTypeface)
        {
            // The OpenType values 400 and 5 are the normal weight and normal stretch.
            if (familyTypeface == null)
                return new MyFontTypeFace(400, FontStyles.Normal.ToString(), 5);
            return new MyFontTypeFace(familyTypeface.Weight.ToOpenTypeWeight(), familyTypeface.Style.ToString(), familyTypeface.Stretch.ToOpenTypeStretch());
        }

        public static FamilyTypeface toFamilyTypeface(MyFontTypeFace myFontTypeFace)
        {
            if (myFontTypeFace == null)
                return null;
            FamilyTypeface familyTypeface = new FamilyTypeface
            {
                Weight = FontWeight.FromOpenTypeWeight(myFontTypeFace.Weight),
                Stretch = FontStretch.FromOpenTypeStretch(myFontTypeFace.Stretch)
            };
            try
            {
                // The style name is looked up among FontStyles' static properties, ignoring case; an
                // unknown or null name falls back to Normal.
                familyTypeface.Style = (FontStyle)typeof(FontStyles).GetProperty(myFontTypeFace.Style, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).GetValue(null);
            }
            catch (Exception)
            {
                familyTypeface.Style = FontStyles.Normal;
            }
            return familyTypeface;
        }
    }
}
