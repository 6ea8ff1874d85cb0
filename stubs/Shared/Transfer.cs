// Stand-in for the wall-panel app's upload helpers (namespace Shared): real HTTP posts to the panel's
// command listener, http://<panel ip>:6001/?Command=...
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace Shared
{
    public static class HTTPTransfer
    {
        internal static readonly HttpClient myClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Posts body to url. Without readResult, success is the HTTP status; with it, the panel's
        /// answer must also say so (a body of "true", "ok" or "success").
        /// </summary>
        public static bool PostMothsApp(string url, string body, bool readResult)
        {
            try
            {
                using (StringContent content = new StringContent(body ?? "", Encoding.UTF8, "application/json"))
                using (HttpResponseMessage response = myClient.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode) return false;
                    if (!readResult) return true;
                    string answer = response.Content.ReadAsStringAsync().GetAwaiter().GetResult().Trim().Trim('"').ToLowerInvariant();
                    return answer == "true" || answer == "ok" || answer == "success";
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class FileUtils
    {
        /// <summary>Serializes the model to JSON and posts it to the panel as an UploadDevice command.</summary>
        public static bool SendJsonString(object model, string ip)
        {
            if (model == null || string.IsNullOrEmpty(ip)) return false;
            string url = string.Format("http://{0}:6001/?Command=UploadDevice_{1}", ip, model.GetType().Name);
            return HTTPTransfer.PostMothsApp(url, JsonConvert.SerializeObject(model), false);
        }
    }
}
