/*
 * Holds a license key and the licensed flag; SerializerService stores them in license.xml.
 */
namespace Portals.Model {
    public class License {
        public bool IsLicensed { get; set; } = false;
        public string LicenseKey { get; set; } = "";
    }

    
}
