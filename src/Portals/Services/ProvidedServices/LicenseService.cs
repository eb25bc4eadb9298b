/*
 * Checks a license key against the license verification endpoint in gumroadURL and reduces the
 * outcome to a LicenseCheckResponse. CheckLicense posts the key as form data on a worker task and
 * waits up to five seconds for it. It maps exceptions, a timeout, a missing response, or the HTTP
 * status to one value. AppManagerService clears the stored license only on LICENSE_INVALID.
 */
using Portals.Static;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Portals.Services.ProvidedServices
{
    public class LicenseService
    {
        private ServiceProvider _serviceProvider;
        private string gumroadURL = "https://api.gumroad.com/v2/licenses/verify";

        public LicenseService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// activate sends increment_uses_count as "true", and false sends "false".
        /// </summary>
        public async Task<LicenseCheckResponse> CheckLicense(string licenseKey, bool activate = false)
        {
            HttpClient gumroadClient = new HttpClient();
            var requestData = new FormUrlEncodedContent(new[]{
                new KeyValuePair<string, string>("product_permalink", "YOUR_PRODUCT_PERMALINK"),
                new KeyValuePair<string, string>("license_key", licenseKey),
                new KeyValuePair<string, string>("increment_uses_count", activate ? "true" : "false")
            });

            HttpResponseMessage response = null;
            // NONE marks that no exception was caught, so any other value after the wait is an
            // error code to return.
            LicenseCheckResponse checkResponse = LicenseCheckResponse.NONE;

            var task = Task.Run(async () => 
            {
                try
                {
                    response = await gumroadClient.PostAsync(gumroadURL, requestData);
                }
                catch (InvalidOperationException)
                {
                    checkResponse = LicenseCheckResponse.INVALID_OPERATION;
                }
                catch (HttpRequestException)
                {
                    checkResponse = LicenseCheckResponse.HTTP_REQUEST_EXCEPTION;
                }
                catch (TaskCanceledException)
                {
                    checkResponse = LicenseCheckResponse.TASK_CANCELLED;
                }
                catch
                {
                    checkResponse = LicenseCheckResponse.UNKNOWN_ERROR;
                }
            });

            // This is a blocking wait of up to 5 s on the calling thread. If the post has not
            // finished by then, TIMEOUT is returned.
            if (task.Wait(TimeSpan.FromSeconds(5)))
            {
                if(checkResponse != LicenseCheckResponse.NONE)
                {
                    return checkResponse;
                }

                if(response != null)
                {
                    // Any non-success status is reported as LICENSE_INVALID, and any success
                    // status as LICENSE_VALID.
                    if (!response.IsSuccessStatusCode)
                    {
                        var reason = await response.Content.ReadAsStringAsync();
                        return LicenseCheckResponse.LICENSE_INVALID;
                    }
                    else
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        return LicenseCheckResponse.LICENSE_VALID;
                    }
                }
                else
                {
                    return LicenseCheckResponse.NULL_RESPONSE;
                }
            }
            else
            {
                return LicenseCheckResponse.TIMEOUT;
            }
        }
    }
}
