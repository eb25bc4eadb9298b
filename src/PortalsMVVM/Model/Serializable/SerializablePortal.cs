/*
 * Plain data shape of one portal's saved state: folder path, window position and size, display
 * flags and a nested set of custom settings. Its public settable properties and parameterless
 * constructor let a serializer create and fill it.
 */
namespace PortalsMVVM.Model.Serializable
{
    public class SerializablePortal
    {
        public SerializableSettings CustomSettings { get; set; }

        public string PortalPath { get; set; }
        public double PositionTop { get; set; }
        public double PositionLeft { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public bool IsLocked { get; set; }
        public bool SettingsOverridden { get; set; }
        public bool TitleBarOnBottom { get; set; }
        public bool IsMinimized { get; set; }

        public SerializablePortal()
        {
            //Parameterless constructor for serializing settings
        }
    }
}
