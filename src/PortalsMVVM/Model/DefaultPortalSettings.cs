/*
 * Holds one set of portal appearance values: colors stored as strings, transparencies, icon size,
 * corner radius, border and title alignment. The same type serves both as the global defaults and,
 * through the copy constructor, as a portal's own settings.
 */
using System.Windows.Media;

namespace PortalsMVVM.Model
{
    public class DefaultPortalSettings
    {
        /// <summary>
        /// Leaves every property at the initializer defaults below.
        /// </summary>
        public DefaultPortalSettings() { }

        /// <summary>
        /// A copy, so a portal's custom settings start from the defaults without sharing them.
        /// </summary>
        public DefaultPortalSettings(DefaultPortalSettings other)
        {
            // Copies every property one by one, and since each is a string, number or bool, the
            // copy holds no reference that changes with other. A property added to the class must
            // also be added here, or copies will fall back to its initializer.
            TitleBarColor = other.TitleBarColor;
            TitleBarForegroundColor = other.TitleBarForegroundColor;
            TitleBarTransparency = other.TitleBarTransparency;
            IconSize = other.IconSize;
            ContentAreaColor = other.ContentAreaColor;
            ContentAreaForegroundColor = other.ContentAreaForegroundColor;
            ContentAreaTransparency = other.ContentAreaTransparency;
            ShowFileExtensions = other.ShowFileExtensions;
            HideLinkUrl = other.HideLinkUrl;
            CornerRadius = other.CornerRadius;
            BorderThickness = other.BorderThickness;
            BorderColor = other.BorderColor;
            CenterTitle = other.CenterTitle;
        }

        public string TitleBarColor { get; set; } = "#2c3e50";
        /// <summary>
        /// Colors.White.ToString() gives the color's string form, so these fields can hold either
        /// that form or a hex string such as the one above.
        /// </summary>
        public string TitleBarForegroundColor { get; set; } = Colors.White.ToString();
        public double TitleBarTransparency { get; set; } = 1;
        /// <summary>
        /// IconSize starts at the "Medium" size of MyDictionaries.IconSizes. CornerRadius and
        /// BorderThickness have no initializer, so they start at 0.
        /// </summary>
        public int IconSize { get; set; } = 50;
        public string ContentAreaColor { get; set; } = "#2c3e50";
        public string ContentAreaForegroundColor { get; set; } = Colors.White.ToString();
        /// <summary>
        /// The content area starts at .5, while the title bar starts at 1.
        /// </summary>
        public double ContentAreaTransparency { get; set; } = .5;
        /// <summary>
        /// Has no initializer, so file extensions start hidden.
        /// </summary>
        public bool ShowFileExtensions { get; set; }
        public bool HideLinkUrl { get; set; } = true;
        public double CornerRadius { get; set; }
        public double BorderThickness { get; set; }
        public string BorderColor { get; set; } = Colors.Black.ToString();
        public bool CenterTitle { get; set; } = false;
    }
}
