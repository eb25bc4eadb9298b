/*
 * Reads the current release string from a Firestore document through its REST API. One static
 * HttpClient gets its base address on the first call. Each call sends a GET for the document with
 * the given bearer token and returns null on a non-success status. Otherwise it returns the
 * stringValue inside the currentRelease field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Portals.Utilities
{
    class VersionHandler
    {
        private static HttpClient firestoreClient = new HttpClient();
        private static bool firestoreClientInitialised = false;
        private static string firestoreUrl = "https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/release-info/";

        public static async Task<string> GetCurrentVersion(string authToken)
        {
            if (!firestoreClientInitialised)
            {
                firestoreClient.BaseAddress = new System.Uri(firestoreUrl);
                firestoreClientInitialised = true;
            }

            // The relative name resolves against a base address that ends in a slash. The request
            // therefore goes to .../release-info/releases instead of replacing the last segment.
            using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, "releases"))
            {
                // The token is set on each request rather than on the shared client's defaults, so
                // every call carries the token it was given.
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);
                HttpResponseMessage response = await firestoreClient.SendAsync(requestMessage);
                if (!response.IsSuccessStatusCode)
                    return null;

                var responseString = await response.Content.ReadAsStringAsync();
                dynamic output = JsonConvert.DeserializeObject(responseString);
                JObject fields = output.fields;
                // Firestore wraps each value in a typed object, so
                // {"currentRelease":{"stringValue":"1.2.0"}} yields "1.2.0".
                return fields.GetValue("currentRelease").Value<string>("stringValue");
            }
        }
    }
}
