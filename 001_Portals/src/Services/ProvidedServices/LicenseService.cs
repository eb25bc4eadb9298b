/*
 * Checks a license key against Gumroad's license verify endpoint. It posts the product permalink
 * and the key as a URL-encoded form and parses the JSON reply into a LicenseCheckResponse. With
 * activate set, the form also carries increment_uses_count, so the check counts as a use of the
 * key.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Portals.Services.ProvidedServices {
    public class LicenseService {
        public async Task<LicenseCheckResponse> CheckLicense(string licenseKey, bool activate = false) {
            string gumroadProductPermalink = "YOUR_PRODUCT_PERMALINK";

            var gumroadClient = new HttpClient();

            Dictionary<string, string> data = new Dictionary<string, string>(){
                {"product_permalink",gumroadProductPermalink}, 
                {"license_key",licenseKey}
            };
            if(activate){
                data["increment_uses_count"] = "true";
            }
            
            var requestData = new FormUrlEncodedContent(data);

            var response = await gumroadClient.PostAsync("https://api.gumroad.com/v2/licenses/verify",requestData);

            // The body is parsed whatever the HTTP status, so error replies go to FromJson as
            // well.
            var checkResponse = LicenseCheckResponse.FromJson(await response.Content.ReadAsStringAsync());
            
            return checkResponse;
        }
    }
}
