/*
 * Plain data shape for a set of appearance and item settings, with colours kept as strings. A
 * serializer can create it through the parameterless constructor and fill it property by property.
 */
namespace PortalsMVVM.Model.Serializable
{
    public class SerializableSettings
    {
        public int IconSize { get; set; }

        //Appearance
        public string TitleBarColor { get; set; }
        public string TitleBarForegroundColor { get; set; }
        public string ContentAreaColor { get; set; }
        public string ContentAreaForegroundColor { get; set; }
        public double ContentAreaTransparency { get; set; }

        //Item options
        public bool ShowFileExtensions { get; set; }
        public bool HideLinkUrl { get; set; }

        public SerializableSettings()
        {
            //Parameterless constructor for serializing settings
        }
    }
}
