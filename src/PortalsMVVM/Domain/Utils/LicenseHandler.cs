/*
 * Checks a license key by posting it as form data to a remote verification endpoint, optionally
 * counting the check as a use of the key. The answer rests only on the HTTP status. A success code
 * gives true; a failure code, no response, or a post that takes over five seconds gives false.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace PortalsMVVM.Domain.Utils
{
    class LicenseHandler
    {
        private static string gumroadURL = "https://api.gumroad.com/v2/licenses/verify";

        public static async Task<bool> CheckLicense(string licenseKey, bool activate)
        {
            var gumroadClient = new HttpClient();
            var requestData = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("product_permalink", "YOUR_PRODUCT_PERMALINK"),
                new KeyValuePair<string, string>("license_key", licenseKey),
                new KeyValuePair<string, string>("increment_uses_count", (activate ? "true" : "false"))
            });

            HttpResponseMessage response = null;

            // Wait gives up after five seconds, and the method then returns false even if the
            // request finishes later.
            if (Task.Run(async () => {
            response = await gumroadClient.PostAsync(gumroadURL, requestData);
            }).Wait(TimeSpan.FromSeconds(5)))
            {
                if (response != null)
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        // The body of a rejected request is logged to show why the key failed.
                        MyLogger.Log(await response.Content.ReadAsStringAsync());
                        return false;
                    } else
                    {
                        string responseString = await response.Content.ReadAsStringAsync();
                        MyLogger.Log("License key response from server was a success!");
                        return true;
                    }              
                } else
                {
                    return false;
                }
            }
            return false;
        }
    }
}
