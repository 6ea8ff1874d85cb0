/*
 * Signs and posts JSON requests to a cloud gateway. LoginIn first checks a network clock against a
 * cutoff, builds a password-grant request, signs it with GetLoginSignNew, and posts it without a
 * token through NoTokenPostURLToCloud. It keeps the parsed response in the shared static userInfo.
 * GetKeyBMacFromCloud_New repeats the clock check, signs a device-number request and posts it with
 * a token taken from userInfo through GetObjectbyPostURLToCloudNew, so LoginIn must succeed first.
 * Both post helpers read the reply as a code/data/message envelope and return data only when code
 * is 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace EvtaLia
{
    /// <summary>
    /// All members are static, so the login result held in userInfo is shared by every caller in
    /// the process.
    /// </summary>
    public class CloudHttpHelper
    {
        /// <summary>
        /// Path relative to the gateway; NoTokenPostURLToCloud always prefixes it with its fixed
        /// host.
        /// </summary>
        private const string strLoginURL = "/basis-footstone/mgmt/user/oauth/login";

        /// <summary>
        /// Path for the device-number request; GetKeyBMacFromCloud_New appends it to
        /// sProRegionServerURL.
        /// </summary>
        private const string New_POST_KEY_BY_MAC = "/iot-cloud/produce/hardwareDevice/mac/request";

        /// <summary>
        /// Appended to the signature string whenever GetLoginSignNew is called with an empty key,
        /// which both callers in this class do.
        /// </summary>
        public const string SECRET_KEY = "YOUR_SECRET_KEY";
        /// <summary>
        /// Static and writable, so assigning it redirects later device requests; it is passed as
        /// the url argument of GetObjectbyPostURLToCloudNew.
        /// </summary>
        public static string sProRegionServerURL = "https://china-gateway.example";

        public const string APP_KEY = "YOUR_APP_KEY";
        public static string OverdueStr = "2025/6/30";
        /// <summary>
        /// Parsed once when the type initializes; a string that is not a valid date for the current
        /// culture throws there and the whole class fails to load. A network time later than this
        /// value blocks both LoginIn and GetKeyBMacFromCloud_New.
        /// </summary>
        public static DateTime Overdue=DateTime.Parse(OverdueStr);
        /// <summary>
        /// Set only by a successful LoginIn, with accessToken already carrying the "Bearer "
        /// prefix.
        /// </summary>
        public static LoginParamRespone userInfo;
        /// <summary>
        /// Returns true only when the clock check passes, the post returns data and that data
        /// deserializes to a non-null response. Every failure returns false, including the
        /// exception GetNetDateTime rethrows after its own message box.
        /// </summary>
        public static bool LoginIn(string username = "user@mail.example", string pwd = "YOUR_PASSWORD")
        {
            string sTmp = "";
            try
            {
                #region 获取网络时间判断软件是否过期
                // The time comes from a web server's Date header, not the local clock, so the
                // cutoff does not depend on the machine's clock setting.
                DateTime dt = GetNetDateTime();
                if (dt > Overdue)
                {
                    MessageBox.Show("软件写入加密MAC功能过期，请向HDL重新申请");
                    return false;
                }
                #endregion
                var request = new LoginIn();
                request.account = username;
                request.loginPwd = pwd;
                request.grantType = "password";//固定的
                request.appKey = APP_KEY;
                // Seconds since the Unix epoch; it is one of the signed fields, so it must be set
                // before sign is computed.
                request.timestamp = GetTimestampInt();
                // sign is still null at this point, so the signer skips it along with the other
                // unset fields such as key, code and platform.
                request.sign = GetLoginSignNew(request, "");//MD5密文
                // Serialized after sign is set, so the body carries the signature; null fields are
                // written as JSON nulls here, unlike in the device request.
                string strData = JsonConvert.SerializeObject(request);
                string strParam = strData;
                string sToken = string.Empty;

                // The result is the envelope's data field; its ToString gives the JSON text that
                // is deserialized below.
                object ret = NoTokenPostURLToCloud(strLoginURL, strParam, username.Trim(), true);
                if (ret != null)
                    sToken = ret.ToString();
                if (string.IsNullOrEmpty(sToken))
                    return false;

                JavaScriptSerializer jsonSeriaize = new JavaScriptSerializer();
                // JavaScriptSerializer, not Json.NET, maps the data JSON onto LoginParamRespone by
                // property name.
                LoginParamRespone loginInfo = jsonSeriaize.Deserialize<LoginParamRespone>(sToken);
                if (loginInfo != null)
                {
                    // Prefixed here so later code can send the token directly as an Authorization
                    // header value.
                    loginInfo.accessToken = "Bearer " + loginInfo.accessToken;
                    userInfo = loginInfo;
                    return true;
                }
                return false;


            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the request signature by turning the object's fields into sorted key=value pairs
        /// joined with "&amp;", appending the key, and hashing with SignMD5Encrypt.
        /// </summary>
        public static string GetLoginSignNew(object requestObj, string strkey = "")
        {
            // Round-tripping through JSON turns properties and public fields, such as
            // hardwareProduceType, into dictionary entries named by their JSON names.
            Dictionary<string, object> dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(requestObj));
            // Pairs are ordered by name with the default string comparer before being joined.
            dic = dic.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
            string str = string.Empty;
            foreach (var item in dic)
            {
                // Null and empty values are left out, so unset optional fields and the
                // not-yet-computed sign never enter the string.
                if (item.Value != null && item.Value.ToString() != null && item.Value.ToString() != "")
                {
                    // A JSON boolean comes back as a boxed bool whose ToString is "True" or
                    // "False", so it is lowercased to match the JSON text.
                    if (item.Value is bool)
                    {
                        str += item.Key + "=" + item.Value.ToString().ToLower() + "&";
                    }
                    else
                    {
                        // Json.NET reads JSON integers as long, so timestamp is written as plain
                        // digits.
                        str += item.Key + "=" + item.Value.ToString() + "&";
                    }

                }

            }

            // The trailing "&" is removed and the key is appended with no separator. For example,
            // appKey=a&timestamp=5 becomes "appKey=a&timestamp=5" followed by the key. If every
            // value was empty, str is "" and Substring(0, -1) throws.
            if (strkey == "")
                str = str.Substring(0, str.Length - 1) + SECRET_KEY;
            else
                str = str.Substring(0, str.Length - 1) + strkey;
            string md5Str = SignMD5Encrypt(str);
            return md5Str;
        }
        /// <summary>
        /// Returns the data text on success, an empty string when the post yields nothing or
        /// anything throws, and null when the network time is past the cutoff. If LoginIn has not
        /// succeeded, userInfo is null, and the resulting exception is caught, giving an empty
        /// string.
        /// </summary>
        public static string GetKeyBMacFromCloud_New(string sn)
        {
            try
            {
                #region 获取网络时间判断软件是否过期
                DateTime dt = GetNetDateTime();
                if (dt > Overdue)
                {
                    MessageBox.Show("软件写入加密MAC功能过期，请向HDL重新申请");
                    return null;
                }
                #endregion
                var request = new DeviceMacRsp();
                request.hardwareDeviceNo = sn;
                request.timestamp = GetTimestampInt();
                request.appKey = APP_KEY;
                request.timestamp = GetTimestampInt();
                // The signature covers appKey, timestamp, hardwareDeviceNo and the
                // hardwareProduceType field; sign itself is still null and skipped.
                request.sign = GetLoginSignNew(request, "");


                JsonSerializerSettings setting = new JsonSerializerSettings();
                // Null members are dropped from the body.
                setting.NullValueHandling = NullValueHandling.Ignore;
                string strData = JsonConvert.SerializeObject(request, Formatting.None, setting);


                string strParam = strData.ToString();

                // The stored token is passed as it is; the helper adds "Bearer " when that word is
                // absent.
                object ret = GetObjectbyPostURLToCloudNew(New_POST_KEY_BY_MAC, strParam, userInfo.refreshToken,sProRegionServerURL);
                if (ret == null)
                    return "";

                var sRetKey = ret.ToString();
                return sRetKey;
            }
            catch (Exception)
            {
                return "";
            }
        }


        //计算时间差函数方法：
        public static double DiffDays(DateTime startTime, DateTime endTime)
        {
            TimeSpan t1 = new TimeSpan(endTime.Ticks);
            TimeSpan t2 = new TimeSpan(startTime.Ticks);
            TimeSpan t3 = t1.Subtract(t2);
            return t3.TotalDays; //精确到小数
        }
        /// <summary>
        /// Posts strParam as a UTF-8 JSON body to url plus strURL, or to the fixed host when url is
        /// empty, with an Authorization header. It reads the whole reply and returns data when code
        /// is 0. Otherwise it returns null after showing the server message or the exception text.
        /// </summary>
        public static object GetObjectbyPostURLToCloudNew(string strURL, string strParam, string sToken, string url = "")
        {
            object retObj = null;
            try
            {
                // Uses Contains rather than a prefix test, so a token with "Bearer" anywhere in it
                // is sent unchanged.
                if (!sToken.Contains("Bearer"))
                {
                    sToken = "Bearer " + sToken;
                }
                HttpWebRequest httpWebRequest;
                if (!string.IsNullOrEmpty(url))
                {
                    httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(url + strURL));
                }
                else
                {
                    httpWebRequest = ((HttpWebRequest)WebRequest.Create("https://china-gateway.example" + strURL));
                }
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                if (sToken != null && sToken != "")
                {
                    httpWebRequest.Headers.Add("Authorization", sToken);
                }

                if (strParam != null)
                {
                    // An empty string becomes the two-character JSON literal "", so the body is
                    // still valid JSON.
                    if (strParam == "")
                    {
                        strParam = JsonConvert.SerializeObject(strParam);
                    }
                    byte[] strSend = Encoding.UTF8.GetBytes(strParam);
                    // Set from the UTF-8 byte count, not the character count, and before the
                    // request stream is opened.
                    httpWebRequest.ContentLength = strSend.Length;

                    Stream newStream = httpWebRequest.GetRequestStream();
                    newStream.Write(strSend, 0, strSend.Length);
                    newStream.Close();
                }
                string strRetData = "";
                using (WebResponse httpWebResponse1 = httpWebRequest.GetResponse())
                {

                    Stream responseStream = httpWebResponse1.GetResponseStream();
                    string strLineData = "";
                    StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
                    // Lines are joined without their line breaks; JSON does not depend on
                    // whitespace between tokens, so the envelope still parses.
                    while ((strLineData = streamReader.ReadLine()) != null)
                    {
                        strRetData = strRetData + strLineData;
                    }
                }
                httpWebRequest.Abort();

                strRetData = strRetData.Trim();
                
                var data = new CloudReceiveDataNew();
                data = JsonConvert.DeserializeObject<CloudReceiveDataNew>(strRetData);
                // Code 0 is success. Code 200 returns null without a message, and any other code
                // shows the server's message.
                if (data != null && data.code == 0)
                {
                    retObj = data.data;
                }
                else
                {
                    if(data.code != 200)
                    {
                         MessageBox.Show(data.message);
                        
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());

           }
            return retObj;
        }

        /// <summary>
        /// Same request and reply handling as GetObjectbyPostURLToCloudNew, but with no
        /// Authorization header and always sent to the fixed host.
        /// </summary>
        public static object NoTokenPostURLToCloud(string strURL, string strParam, string userName, bool IsLogin = false)
        {
            object retObj = null;
            try
            {

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("https://china-gateway.example" + strURL);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // Keep-alive off and HTTP/1.0 make each call use a fresh connection that closes
                // after the reply.
                httpWebRequest.KeepAlive = false;
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;

                if (strParam != null)
                {
                    if (strParam == "")
                    {
                        strParam = JsonConvert.SerializeObject(strParam);
                    }
                    byte[] strSend = Encoding.UTF8.GetBytes(strParam);
                    httpWebRequest.ContentLength = strSend.Length;

                    Stream newStream = httpWebRequest.GetRequestStream();
                    newStream.Write(strSend, 0, strSend.Length);
                    newStream.Close();
                }
                string strRetData = "";
                using (WebResponse httpWebResponse1 = httpWebRequest.GetResponse())
                {

                    Stream responseStream = httpWebResponse1.GetResponseStream();
                    string strLineData = "";
                    StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
                    while ((strLineData = streamReader.ReadLine()) != null)
                    {
                        strRetData = strRetData + strLineData;
                    }
                }
                httpWebRequest.Abort();

                strRetData = strRetData.Trim();

                var data = new CloudReceiveDataNew();
                data = JsonConvert.DeserializeObject<CloudReceiveDataNew>(strRetData);
                if (data != null && data.code == 0)
                {
                    retObj = data.data;
                }
                else
                {
                    if(data.code != 200)
                    {
                    MessageBox.Show(data.message);

                    }
                }

            }
            catch (Exception ex)
            {
                // The full exception goes to debug output, while the user sees only its message.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                MessageBox.Show("发生异常:" + ex.Message);
            }
            return retObj;

        }
        /// <summary>
        /// Reads the Date header of a fixed public site with a three-second timeout and converts it
        /// to a DateTime. On any failure it shows a message and rethrows, so callers must catch. A
        /// missing header leaves datetime empty, and Convert.ToDateTime then throws
        /// FormatException, which is handled the same way.
        /// </summary>
        public static DateTime GetNetDateTime()
        {
            WebRequest request = null;
            WebResponse response = null;
            WebHeaderCollection headerCollection = null;
            string datetime = string.Empty;
            try
            {
                request = WebRequest.Create("https://www.baidu.com");
                request.Timeout = 3000;
                request.Credentials = CredentialCache.DefaultCredentials;
                response = (WebResponse)request.GetResponse();
                headerCollection = response.Headers;

                foreach (var h in headerCollection.AllKeys)
                {
                    if (h == "Date")
                    {
                        datetime = headerCollection[h];
                    }
                }
                // A Date value ending in GMT is parsed as a UTC time and converted to local time,
                // so it compares with Overdue in local terms.
                return Convert.ToDateTime(datetime);
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络异常，请连接网络！-" + ex.Message);
                throw;
            }
            finally
            {
                // The finally block runs after the return value is computed, releasing the
                // request, response and headers on success and on failure.
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (headerCollection != null)
                {
                    headerCollection.Clear();
                }
            }
        }
        /// <summary>
        /// Used for the timestamp field of both signed requests.
        /// </summary>
        public static long GetTimestampInt()
        {
            // The epoch and Now are both taken in UTC, so the result is seconds since the Unix
            // epoch whatever the local daylight saving time.
            System.DateTime startTime = new System.DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);

            return (long)(System.DateTime.UtcNow - startTime).TotalSeconds;
        }

        /// <summary>
        /// Each hash byte becomes two uppercase hex digits, and the whole string is lowercased at
        /// the end, so the result is always 32 lowercase hex characters.
        /// </summary>
        public static string SignMD5Encrypt(string s)
        {
            var myMD5 = MD5.Create();
            byte[] signBytes = myMD5.ComputeHash(Encoding.UTF8.GetBytes(s));
            string signStr = string.Empty;
            foreach (var t in signBytes)
            {
                signStr += t.ToString("X2");
            }
            return signStr.ToLower();
        }
    }
    /// <summary>
    /// Common signed fields; LoginIn inherits them, while DeviceMacRsp declares its own copies with
    /// the same names.
    /// </summary>
    public class BaseRq
    {
        /// <summary>
        /// 平台分配，如：EIB3.0-TOOLS-WIN
        /// </summary>
        public string appKey { get; set; }
        /// <summary>
        /// 当前时间戳，单位：秒
        /// </summary>
        public long timestamp { get; set; }
        /// <summary>
        /// 签名,采用MD5加密
        /// </summary>
        public string sign { get; set; }
    }
    /// <summary>
    /// LoginIn sets only grantType, account, loginPwd and the base fields here; the rest stay null,
    /// so signing skips them and the body sends them as nulls.
    /// </summary>
    [Serializable]
    public class LoginIn : BaseRq
    {
        /// <summary>
        /// 图片验证码key，从图片验证码接口获取
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 短信验证or邮箱码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 图片验证码内容
        /// </summary>
        public string verifyCode { get; set; }

        /// <summary>
        /// 授权模式
        /// </summary>
        public string grantType { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string account { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string loginPwd { get; set; }

        /// <summary>
        /// 登陆平台
        /// </summary>
        public string platform { get; set; }

        /// <summary>
        /// 刷新token
        /// </summary>
        public string refreshToken { get; set; }

        /// <summary>
        /// 系统编号
        /// </summary>
        public string sysCode { get; set; }
    }
    /// <summary>
    /// Envelope of every gateway reply; data is read by JsonConvert into an untyped object, so
    /// callers use its ToString to get its JSON text.
    /// </summary>
    [Serializable]
    public class CloudReceiveDataNew
    {

        public int code { get; set; }
        public object data { get; set; }
        public string message { get; set; }
    }
    [Serializable]
    public class DeviceMacRsp
    {
        /// <summary>
        /// 平台分配，如：EIB3.0-TOOLS-WIN
        /// </summary>
        public string appKey { get; set; }
        /// <summary>
        /// 当前时间戳，单位：秒
        /// </summary>
        public long timestamp { get; set; }
        /// <summary>
        /// 签名,采用MD5加密
        /// </summary>
        public string sign { get; set; }
        /// <summary>
        /// 硬件设备编号
        /// </summary>
        public string hardwareDeviceNo { get; set; }
        /// <summary>
        /// A public field rather than a property, yet Json.NET still serializes it, so its value is
        /// part of both the signature and the body.
        /// </summary>
        public string hardwareProduceType = "PRODUCT";

    }
    /// <summary>
    /// Filled by JavaScriptSerializer from the login data; LoginIn then rewrites accessToken with
    /// the "Bearer " prefix.
    /// </summary>
    [Serializable]
    public class LoginParamRespone
    {
        public string accessToken { get; set; }

        public string account { get; set; }
        public Int64 companyId { get; set; }
        public string expiration { get; set; }
        public Int64 expiresIn { get; set; }
        public string headerPrefix { get; set; }
        public string name { get; set; }
        public string refreshExpiration { get; set; }
        public Int64 refreshExpiresIn { get; set; }
        public string refreshToken { get; set; }
        public string role { get; set; }
        public string tenantId { get; set; }
        public string tokenType { get; set; }
        public string tokenUuid { get; set; }
        public Int64 userId { get; set; }
        public string userPhone { get; set; }
        public string userType { get; set; }
    }
}
