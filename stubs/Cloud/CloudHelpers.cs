// Stand-in for the cloud sign-in helpers of the outside UI library (AccountInfo, CloundStruct,
// CommonHttpHlper). Compiled into DeviceCommon as source (not a project of their own) because their signatures name
// DeviceCommon types (UploadProjectInfoToClound.AddProjectRespone, FormItemModel, UploadFileRespone).
// The vendor cloud cannot be had: requests go to the base address of the [Clound] BaseUrl setting of the
// default ini (default http://127.0.0.1); with nothing there the callers get the failure answer (code != 0,
// "" or null) they already handle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using CommonUserControl;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class AccountInfo
    {
        public string Account { get; set; }
        public string Password { get; set; }
        public bool isRememberPassword { get; set; }
        public bool isSignIned { get; set; }
        public string userType { get; set; }
        public long userId { get; set; }
        public long companyId { get; set; }
        public string accessToken { get; set; }
        public string refresh_token { get; set; }
        public string altevo_token { get; set; }
        public int expires_in { get; set; }
        public string regionUrl { get; set; }
        public byte[] HeadImage { get; set; }
        public List<UploadProjectInfoToClound.AddProjectRespone> MyCloundProjectList = new List<UploadProjectInfoToClound.AddProjectRespone>();

        /// <summary>Posts the sign-in request; on success the answer fills CommonHelper.SignResponeDataTm.</summary>
        public static CloundStruct.CloundReceiveDataNew GetSignObject(string account, string password)
        {
            string json = JsonConvert.SerializeObject(new Dictionary<string, string> { { "account", account }, { "password", password } });
            CloundStruct.CloundReceiveDataNew rm = CommonHttpHlper.GetObjectbyPostURLToCloundNew(UploadProjectInfoToClound.strLogic, json, false, null);
            if (rm.code == 0 && rm.data != null)
                CommonHelper.SignResponeDataTm = JsonConvert.DeserializeObject<CloundStruct.LoginParamRespone>(JsonConvert.SerializeObject(rm.data));
            return rm;
        }

        /// <summary>Replaces the account's home list with the cloud's; keeps it when onlyWhenEmpty and it has entries, or on failure.</summary>
        public static void DownloadProjectListFromClound(AccountInfo account, bool onlyWhenEmpty)
        {
            if (account == null || (onlyWhenEmpty && account.MyCloundProjectList.Count > 0)) return;
            CloundStruct.CloundReceiveDataNew rm = UploadProjectInfoToClound.GetAccountHomeList(account);
            if (rm.code != 0 || rm.data == null) return;
            account.MyCloundProjectList = JsonConvert.DeserializeObject<List<UploadProjectInfoToClound.AddProjectRespone>>(JsonConvert.SerializeObject(rm.data))
                ?? new List<UploadProjectInfoToClound.AddProjectRespone>();
        }
    }

    public class CloundStruct
    {
        public class CloundReceiveDataNew
        {
            public int code { get; set; }
            public object data { get; set; }
            public string message { get; set; }
        }

        public class AccountInfoRespon
        {
            public byte[] HeadImage { get; set; }
        }

        public class LoginParamRespone
        {
            public string userType { get; set; }
            public string headerPrefix { get; set; }
            public string accessToken { get; set; }
            public string refreshToken { get; set; }
            public long userId { get; set; }
            public long companyId { get; set; }
        }

        public class GetAccountRegionRespon
        {
            public string regionUrl { get; set; }
        }
    }

    public static class CommonHttpHlper
    {
        private static readonly HttpClient myClient = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary>Cloud base address from the default ini, [Clound] BaseUrl.</summary>
        public static string BaseUrl
        {
            get { return ControlCommonCscont.DefaultIni.IniReadValue("Clound", "BaseUrl", "http://127.0.0.1").TrimEnd('/'); }
        }

        private static string FullUrl(string path)
        {
            return path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? path : BaseUrl + path;
        }

        private static string Send(HttpRequestMessage request)
        {
            using (request)
            using (HttpResponseMessage response = myClient.SendAsync(request).GetAwaiter().GetResult())
            {
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + body);
                return body;
            }
        }

        /// <summary>Posts json to path; withToken adds the account's access token. Failures come back as code -1 with the reason.</summary>
        public static CloundStruct.CloundReceiveDataNew GetObjectbyPostURLToCloundNew(string path, string json, bool withToken, AccountInfo account)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FullUrl(path)) { Content = new StringContent(json ?? "", Encoding.UTF8, "application/json") };
                if (withToken && account != null && !string.IsNullOrEmpty(account.accessToken))
                    request.Headers.TryAddWithoutValidation("Authorization", account.accessToken);
                CloundStruct.CloundReceiveDataNew rm = JsonConvert.DeserializeObject<CloundStruct.CloundReceiveDataNew>(Send(request));
                return rm ?? new CloundStruct.CloundReceiveDataNew { code = -1, message = "empty answer" };
            }
            catch (Exception ex)
            {
                return new CloundStruct.CloundReceiveDataNew { code = -1, message = ex.Message };
            }
        }

        /// <summary>Posts fields as a form (asForm) or as JSON; withToken adds the account's bearer token. Returns the body, or "" on failure.</summary>
        public static string AlteVoPostFunction(string url, Dictionary<string, string> fields, bool asForm, bool withToken, AccountInfo account)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FullUrl(url));
                request.Content = asForm ? (HttpContent)new FormUrlEncodedContent(fields ?? new Dictionary<string, string>())
                    : new StringContent(JsonConvert.SerializeObject(fields ?? new Dictionary<string, string>()), Encoding.UTF8, "application/json");
                if (withToken && account != null && !string.IsNullOrEmpty(account.altevo_token))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", account.altevo_token);
                return Send(request);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>Multipart upload of the items (files and plain fields). Returns null on failure.</summary>
        public static UploadProjectInfoToClound.UploadFileRespone PostForm(string url, List<UploadProjectInfoToClound.FormItemModel> items, AccountInfo account)
        {
            try
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                foreach (UploadProjectInfoToClound.FormItemModel item in items)
                {
                    if (item.IsFile) content.Add(new StreamContent(item.FileContent), item.Key, item.FileName);
                    else content.Add(new StringContent(item.Value ?? ""), item.Key);
                }
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FullUrl(url)) { Content = content };
                if (account != null && !string.IsNullOrEmpty(account.accessToken))
                    request.Headers.TryAddWithoutValidation("Authorization", account.accessToken);
                return JsonConvert.DeserializeObject<UploadProjectInfoToClound.UploadFileRespone>(Send(request));
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                foreach (UploadProjectInfoToClound.FormItemModel item in items)
                    if (item.FileContent != null) item.FileContent.Dispose();
            }
        }

        /// <summary>Downloads url into the file path (folders created). False on failure, leaving no partial file.</summary>
        public static bool HttpDownload(string url, string path)
        {
            try
            {
                byte[] data = myClient.GetByteArrayAsync(FullUrl(url)).GetAwaiter().GetResult();
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllBytes(path, data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
