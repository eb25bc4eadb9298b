/*
 * Obtains an ID token by posting a sign-up request to the Identity Toolkit accounts endpoint. A
 * single static HttpClient is configured on the first call only and reused after that. A
 * non-success status is logged and gives null. Otherwise the idToken field of the JSON reply is
 * returned.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Portals.Utilities
{
    class AuthHandler
    {
        private static string API_KEY = "YOUR_FIREBASE_API_KEY";
        private static HttpClient authClient = new HttpClient();
        private static bool authClientInitialised = false;
        private static string authUrl = "https://identitytoolkit.googleapis.com/v1/accounts:signUp?key=" + API_KEY;

        public static async Task<string> GetAuthKey()
        {
            // The flag keeps setup to one run, because HttpClient throws if BaseAddress is changed
            // after the client has sent a request.
            if (!authClientInitialised)
            {
                authClient.BaseAddress = new System.Uri(authUrl);
                authClient.DefaultRequestHeaders.Accept.Clear();
                authClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                authClientInitialised = true;
            }

            // do our post request, to get a new auth key
            var body = new StringContent("{\"returnSecureToken\":true}");

            // authUrl is absolute, so it is sent as is and the BaseAddress above plays no part in
            // resolving it.
            HttpResponseMessage response = await authClient.PostAsync(authUrl, body);
            if (!response.IsSuccessStatusCode)
            {
                PortalsMVVM.Domain.MyLogger.Log(response.StatusCode.ToString());
                PortalsMVVM.Domain.MyLogger.Log(response.Content.ToString());
                return null;
            }
            var responseString = await response.Content.ReadAsStringAsync();
            
            dynamic output = JsonConvert.DeserializeObject(responseString);
            // idToken is read through dynamic binding on the parsed JSON and converted to string
            // for the Task result.
            return output.idToken;
        } 
    }
}
