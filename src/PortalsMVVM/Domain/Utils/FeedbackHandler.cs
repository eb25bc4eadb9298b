/*
 * Submits user feedback as a new document in a Firestore collection through its REST API. A static
 * HttpClient is set up once, with the collection URL as its base address and a JSON Accept header.
 * Each call posts a document whose string fields hold the title, the description, the current
 * local date and the executing assembly's version, sent with the given bearer token. The result
 * reports only whether the status code indicated success.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;

namespace PortalsMVVM.Domain.Utils
{
    class FeedbackHandler
    {
        private static HttpClient firestoreClient = new HttpClient();
        private static bool firestoreClientInitialised = false;
        private static string firestoreUrl = "https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/feedback";

        public static async Task<bool> SendFeedback(string authToken, string title, string description)
        {
            if (!firestoreClientInitialised)
            {
                firestoreClient.BaseAddress = new System.Uri(firestoreUrl);
                firestoreClient.DefaultRequestHeaders.Accept.Clear();
                firestoreClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                firestoreClientInitialised = true;
            }

            // A null request URI sends the request to the base address itself. This POST to the
            // collection creates a document with an id chosen by the server.
            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, (string)null))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Day, month, then four-digit year. In a custom format the '/' becomes the current
                // culture's date separator.
                string date = DateTime.Now.ToString("dd/MM/yyyy");


                // do our post request, to save feedback
                var body = $@"{{
    ""fields"": {{
        ""Title"": {{
            ""stringValue"": {JsonConvert.ToString(title)}
        }},
        ""Description"": {{
            ""stringValue"": {JsonConvert.ToString(description)}
        }},
        ""Date"":  {{
            ""stringValue"": ""{date}""
        }},
     ""Version"": {{ ""stringValue"":""{version}""    }}
}}
}}";
                // JsonConvert.ToString quotes and escapes the title and description, so quotes or
                // line breaks in user text keep the JSON well formed. The date and version go in
                // unescaped, between literal quotes.
                var content = new StringContent(body);
                MyLogger.Log("Posting:\n" + body);
                requestMessage.Content = content;
                HttpResponseMessage response = await firestoreClient.SendAsync(requestMessage);
                if (!response.IsSuccessStatusCode)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
