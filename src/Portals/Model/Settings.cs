/*
 * Lists the appearance and behaviour options a portal has, each wrapped in a Setting<T> with its
 * default; AppSettings.PortalSettings and each Portal carry their own instance. Colors and image
 * paths are kept as strings, and WPF enums such as Stretch, TileMode and Dock as their enum
 * values. Two defaults are looked up in Resources when an instance is built, so construction
 * depends on those collections holding the expected keys.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Portals.Static;

namespace Portals.Model
{
    public class Settings
    {
        /// <summary>
        /// Reads the entry under the key "Medium" from Resources.IconSizes during construction; the
        /// stored value is that int, not the key.
        /// </summary>
        public Setting<int> IconSize { get; set; } = new Setting<int>(Resources.IconSizes["Medium"]);
        public Setting<string> HeaderBackgroundColor { get; set; } = new Setting<string>("#2c3e50");
        /// <summary>
        /// Color.ToString gives the "#AARRGGBB" form, so Colors.White is stored as "#FFFFFFFF",
        /// while the header background uses a six-digit "#RRGGBB" string. ColorConverter parses
        /// both forms.
        /// </summary>
        public Setting<string> HeaderForegroundColor { get; set; } = new Setting<string>(Colors.White.ToString());
        /// <summary>
        /// Eight hex digits, so the leading pair is an alpha value below FF, and this background is
        /// partly transparent over the same shade as the header background.
        /// </summary>
        public Setting<string> ContentBackgroundColor { get; set; } = new Setting<string>("#AF2c3e50");
        public Setting<string> ContentForegroundColor { get; set; } = new Setting<string>(Colors.White.ToString());
        public Setting<bool> ShowFileExtensions { get; set; } = new Setting<bool>(false);
        public Setting<bool> HideLinkUrl { get; set; } = new Setting<bool>(true);
        public Setting<double> CornerRadius { get; set; } = new Setting<double>(0);
        public Setting<double> BorderThickness { get; set; } = new Setting<double>(0);
        public Setting<string> BorderColor { get; set; } = new Setting<string>(Colors.Black.ToString());
        public Setting<bool> CenterTitle { get; set; } = new Setting<bool>(false);

        public Setting<bool> UseImageAsHeaderBackground { get; set; } = new Setting<bool>(false);
        public Setting<Stretch> HeaderBackgroundImageStretch { get; set; } = new Setting<Stretch>(Stretch.Fill);
        /// <summary>
        /// The default is the literal text "N/A", not null or an empty string.
        /// </summary>
        public Setting<string> HeaderBackgroundImagePath { get; set; } = new Setting<string>("N/A");

        public Setting<bool> UseImageAsContentBackground { get; set; } = new Setting<bool>(false);
        public Setting<Stretch> ContentBackgroundImageStretch { get; set; } = new Setting<Stretch>(Stretch.Fill);
        public Setting<string> ContentBackgroundImagePath { get; set; } = new Setting<string>("N/A");

        public Setting<TileMode> HeaderBackgroundImageTileMode { get; set; } = new Setting<TileMode>(TileMode.None);
        public Setting<double> HeaderBackgroundImageTileSizeX { get; set; } = new Setting<double>(1);
        public Setting<double> HeaderBackgroundImageTileSizeY { get; set; } = new Setting<double>(1);

        public Setting<TileMode> ContentBackgroundImageTileMode { get; set; } = new Setting<TileMode>(TileMode.None);
        public Setting<double> ContentBackgroundImageTileSizeX { get; set; } = new Setting<double>(1);
        public Setting<double> ContentBackgroundImageTileSizeY { get; set; } = new Setting<double>(1);

        public Setting<double> HeaderFontSize { get; set; } = new Setting<double>(14);
        public Setting<double> ContentFontSize { get; set; } = new Setting<double>(12);

        public Setting<string> HeaderFont { get; set; } = new Setting<string>("Segoe UI");
        public Setting<string> ContentFont { get; set; } = new Setting<string>("Segoe UI");

        /// <summary>
        /// Each font style gets its own FontSettings from fromFamilyTypeface(null), so changing the
        /// header's object leaves the content's untouched. Both start at OpenType weight 400, style
        /// "Normal" and stretch 5.
        /// </summary>
        public Setting<FontSettings> HeaderFontStyle { get; set; } = new Setting<FontSettings>(FontSettings.fromFamilyTypeface(null));
        public Setting<FontSettings> ContentFontStyle { get; set; } = new Setting<FontSettings>(FontSettings.fromFamilyTypeface(null));

        public Setting<bool> HeaderTextDropShadowEffect { get; set; } = new Setting<bool>(false);
        public Setting<bool> ContentTextDropShadowEffect { get; set; } = new Setting<bool>(false);

        public Setting<double> HeaderHeight { get; set; } = new Setting<double>(30);
        public Setting<Dock> HeaderDock { get; set; } = new Setting<Dock>(Dock.Top);
        public Setting<bool> HeaderHidden { get; set; } = new Setting<bool>(false);
        public Setting<bool> UseDisplayName { get; set; } = new Setting<bool>(false);
        public Setting<bool> ShowLockUnlockOnHeader { get; set; } = new Setting<bool>(true);
        public Setting<bool> ShowCustomizationMenuOnHeader { get; set; } = new Setting<bool>(true);
        public Setting<bool> ShowMenuIconOnHeader { get; set; } = new Setting<bool>(true);
        public Setting<bool> HidePortalNameOnHeader { get; set; } = new Setting<bool>(false);
        public Setting<bool> ShowExpandMinimizeButtonOnHeader { get; set; } = new Setting<bool>(true);
        public Setting<bool> ShowSearchButtonOnHeader { get; set; } = new Setting<bool>(true);

        public Setting<bool> HideScrollBarOnPortals { get; set; } = new Setting<bool>(false);
        public Setting<bool> ShowHiddenFilesAndFolders { get; set; } = new Setting<bool>(false);
        public Setting<bool> ShowHiddenFilesTransparent { get; set; } = new Setting<bool>(true);
        public Setting<bool> ShowSystemFiles { get; set; } = new Setting<bool>(false);

        public Setting<bool> ClickHeaderToExpandMinimize { get; set; } = new Setting<bool>(false);
        public Setting<bool> AllowDragMovePortalFromContentArea { get; set; } = new Setting<bool>(false);
        public Setting<bool> AutoMinimizeWhenFocusIsLost { get; set; } = new Setting<bool>(false);
        public Setting<bool> AutoExpandMinimizeOnHover { get; set; } = new Setting<bool>(false);
        public Setting<bool> EnableAnimations { get; set; } = new Setting<bool>(true);
        public Setting<double> ExpandMinimizeAnimationDuration { get; set; } = new Setting<double>(0.5);
        /// <summary>
        /// Takes the third key of Resources.AnimationEases in enumeration order, so that collection
        /// needs at least three keys or ElementAt throws.
        /// </summary>
        public Setting<string> ExpandMinimizeAnimationEase { get; set; } = new Setting<string>(Resources.AnimationEases.Keys.ElementAt(2));
        public Setting<bool> ShowFullFileNameOnSelection { get; set; } = new Setting<bool>(false);
        public Setting<bool> AlwaysShowFullFileNames { get; set; } = new Setting<bool>(false);
        public Setting<bool> DragDropEnabled { get; set; } = new Setting<bool>(true);

        public Setting<double> ItemMargin { get; set; } = new Setting<double>(0);
        public Setting<double> IconTextSpacing { get; set; } = new Setting<double>(0);
        public Setting<double> ItemTextHeight { get; set; } = new Setting<double>(35);
        public Setting<double> ItemWidthMultiplier { get; set; } = new Setting<double>(1.25);
    }
}
