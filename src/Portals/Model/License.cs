/*
 * Holds a licensed flag and a key that starts as an empty string.
 */
namespace Portals.Model
{
    public class License
    {
        public bool IsLicensed { get; set; }
        public string LicenseKey { get; set; } = string.Empty;
    }
}
