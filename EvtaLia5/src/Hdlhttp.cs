/*
 * Fetches a device secret from a cloud HTTP API and builds messages that change a gateway's MAC
 * address. GetKeyByMacFromCloud fills a KeyPostObj, signs it with GetLoginSign (sorted key=value
 * pairs plus SECRET_KEY, hashed by SignMD5Encrypt), posts it through GetObjectbyPostURLToCloudNew
 * and reads deviceSecret from the returned data. ModifyGatewayMac serializes a
 * ResetDeviceWithSecret, which may carry that secret, and CreatFinalSendContent wraps it in a
 * Topic/Length header before it is returned as UTF-8 bytes. The static iMessageID counter, the key
 * strings and the server URL are shared by all of these calls.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;


namespace EvtaLia._5
{
    class Hdlhttp
    {
        /// <summary>
        /// ModifyGatewayMac replaces the gw_id segment with the old MAC minus its dots, so AA.BB.CC
        /// gives /user/AABBCC/custom/gateway/mac/edit.
        /// </summary>
        public static string editGatewayMacTopic = "/user/gw_id/custom/gateway/mac/edit";

        /// <summary>
        /// Relative path; GetObjectbyPostURLToCloudNew prefixes it with sOfficialRegionServerURL.
        /// </summary>
        private const string POST_KEY_BY_MAC = "/home-wisdom/program/device/secret/applyDeviceSecret";

        public static long GetTimestampInt()
        {
            // Seconds since 1970 counted from UTC midnight, so both the start and DateTime.UtcNow
            // are UTC times and the result is Unix seconds.
            var startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)(DateTime.UtcNow - startTime).TotalSeconds;
        }

        /// <summary>
        /// 进行MD5运算
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string SignMD5Encrypt(string s)
        {
            // Hashes the UTF-8 bytes and writes each byte as two hex digits, then lowercases them,
            // so 0xAB becomes "ab" and the result is always 32 lowercase hex characters.
            MD5 md5 = MD5.Create();
            byte[] s1 = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
            string sMD5 = string.Empty;
            foreach (byte b in s1)
            {
                sMD5 += b.ToString("X2");
            }
            return sMD5.ToLower();
        }


        /// <summary>
        /// Blank line that CreatFinalSendContent places between the header lines and the JSON body.
        /// </summary>
        public static string sSplitChar = "\r\n\r\n";
        public static string GetLoginSign(object requestObj)
        {
            // Round-trips through JSON so the object's serialized property names become dictionary
            // keys, whatever type is passed in.
            var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(requestObj));
            // Sorting by key makes the signed string independent of property declaration order.
            dict = dict.OrderBy(o => o.Key).ToDictionary(p => p.Key, p => p.Value);
            string s = string.Empty;
            foreach (KeyValuePair<string, object> item in dict)
            {
                // Null values are skipped, so sign, which is still null when GetKeyByMacFromCloud
                // calls this, is never part of its own input.
                if (item.Value != null)
                    s += item.Key + "=" + item.Value.ToString() + "&";
            }
            // Removes the trailing & left by the loop, e.g. "appKey=a&mac=M&" becomes
            // "appKey=a&mac=M".
            s = s.Substring(0, s.Length - 1);
            // The secret is appended with no separator, giving "appKey=a&mac=M" + SECRET_KEY as
            // the hash input.
            s += SECRET_KEY;
            return SignMD5Encrypt(s);
        }

        public static string sOfficialRegionServerURL = "https://region-gateway.example";

        //获取官方服务器中的值,并返回Object
        public static object GetObjectbyPostURLToCloudNew(string strURL, string strParam, string sToken)
        {
            // Stays null unless the response parses and its code is 0.
            object Obj = null;//返回的实体类
            try
            {
                //创建请求服务器
                WebRequest wRequest = WebRequest.Create(new Uri(sOfficialRegionServerURL + strURL));
                wRequest.Method = "POST";
                wRequest.ContentType = "application/json";
                // The Authorization header is only sent for a non-empty token;
                // GetKeyByMacFromCloud passes "", so none is sent there.
                if (sToken != null && sToken != "")
                {
                    wRequest.Headers.Add("Authorization", sToken);
                }
                // A null parameter means the POST is sent with no body.
                if (strParam != null)
                {
                    //解决param为空报错
                    if (strParam == "")
                        strParam = JsonConvert.SerializeObject(strParam);
                    // After the step above, an empty parameter has become the two-character JSON
                    // literal "" rather than an empty body.
                    byte[] bytes = Encoding.UTF8.GetBytes(strParam);
                    // ContentLength must be the UTF-8 byte count, which differs from the string
                    // length when there are multi-byte characters.
                    wRequest.ContentLength = bytes.Length;
                    Stream newStream = wRequest.GetRequestStream();
                    newStream.Write(bytes, 0, bytes.Length);
                    newStream.Close();
                }

                //等待响应结果
                string sCloudResultString = "";
                using (WebResponse wResponse = wRequest.GetResponse())
                {
                    Stream stream = wResponse.GetResponseStream();
                    string sTemp = "";
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    //解决.net4.6request接收不完全的bug,多次调用
                    while ((sTemp = reader.ReadLine()) != null)
                    {
                        // ReadLine drops the line breaks, so the lines are joined with no
                        // separator.
                        sCloudResultString += sTemp;

                    }

                }

                wRequest.Abort();



                //返回的response消息需要去掉换行,不然反序列化会报错
                sCloudResultString = sCloudResultString.Trim();



                CloudReceiveDataNew postReceiveData = new CloudReceiveDataNew();
                //反序列化
                postReceiveData = JsonConvert.DeserializeObject<CloudReceiveDataNew>(sCloudResultString);
                // Only code 0 yields data; JSON.NET turns an object-typed JSON value into a token,
                // which the caller turns back into JSON text with ToString.
                if (postReceiveData != null && postReceiveData.code == 0)
                {
                    Obj = postReceiveData.data;

                }
                else
                {
                    // Any other non-zero code shows the server message; code 200 returns null
                    // without a message.
                    if (postReceiveData != null && postReceiveData.code != 200)
                    {
                        MessageBox.Show(postReceiveData.message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Network failures, error HTTP statuses (GetResponse throws WebException) and
                // parse errors all end here and return null.
                Debug.WriteLine(ex.ToString());
                MessageBox.Show(ex.ToString());
            }
            return Obj;
        }

        /// <summary>
        /// Message id for ModifyGatewayMac; it starts at 0 and is bumped once per call.
        /// </summary>
        public static int iMessageID=0;
        /// <summary>
        /// Returns the device secret, "" when the request or parsing fails, or null when the
        /// response has no deviceSecret.
        /// </summary>
        public static string GetKeyByMacFromCloud(string strMac,string sGatewayType)
        {

            string sResult = "";

            try
            {
                KeyPostObj postObj = new KeyPostObj();

                postObj.appKey = Hdlhttp.APP_KEY;
                postObj.timestamp = Hdlhttp.GetTimestampInt(); //timeStamp;
                postObj.supplier = "RENVETO";
                postObj.mac = strMac.ToUpper();//这里要转换成大写后再MD5计算
                //添加2020.09.27 PK-85598
                postObj.spk = sGatewayType;
                // Signing happens while sign is still null, so it is excluded from the hash but
                // included in the body serialized below.
                postObj.sign = GetLoginSign(postObj);
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;  //解决json这里面为空赋值问题
                // Null properties, such as spk when sGatewayType is null, are left out of the body
                // just as they are left out of the signature.
                string data = JsonConvert.SerializeObject(postObj, Formatting.None, setting);
                string data_request = data.ToString();


                // The data payload comes back as JSON text, or null if the request failed or the
                // code was not 0.
                var jsonResult = GetObjectbyPostURLToCloudNew(POST_KEY_BY_MAC, data_request, "")?.ToString();

                    if (jsonResult == null)
                        return "";
                    System.Web.Script.Serialization.JavaScriptSerializer jsonObject = new System.Web.Script.Serialization.JavaScriptSerializer();
                    GetKeyResponseObj m = jsonObject.Deserialize<GetKeyResponseObj>(jsonResult);
                    if (m != null)
                    {
                        sResult = m.deviceSecret;

                    }

                return sResult;
                
            }

            catch(Exception ex)
            {
                // For example, a null strMac throws at ToUpper and lands here.
                MessageBox.Show(ex.ToString());
                return "";
            }

        }

        /// <summary>
        /// Frames a message, e.g. topic "/t" with json "{}" gives "Topic:/t\r\nLength:2\r\n\r\n{}";
        /// Length counts UTF-8 bytes, not characters.
        /// </summary>
        public static string CreatFinalSendContent(string sTopic, string sJson)
        {

            try
            {
                //构建最终发送的内容
                string sFinalSendContent = "";
                byte[] bytes = Encoding.UTF8.GetBytes(sJson);
                sFinalSendContent = "Topic:" + sTopic + "\r\n" + "Length:" + bytes.Length + sSplitChar + sJson;
                return sFinalSendContent;
            }
            catch
            {
                // Reached when sJson is null, because GetBytes throws.
                return "";
            }
        }

        #region "//网关设置mac地址"
        /// <summary>
        /// 网关设置mac地址
        /// </summary>
        /// <param name="sMac"></param>
        /// <returns></returns>
        public static byte[] ModifyGatewayMac(string sMac, bool isNeedSetSecret = false, string sKey = "", string sOldMac = "")
        {
            try
            {
                ResetDeviceWithSecret setGWMacInfo = new ResetDeviceWithSecret();
                setGWMacInfo.time_stamp = GetTimestampInt().ToString();
                // The id is read before the increment, so the first call sends "0".
                setGWMacInfo.id = iMessageID.ToString();
                iMessageID++;

                setGWMacInfo.objects = new MacWithSecret();
                setGWMacInfo.objects.device_mac = sMac;

                // Secret is set only when isNeedSetSecret is true; otherwise it stays null and is
                // left out of the serialized body.
                if (isNeedSetSecret)
                    setGWMacInfo.objects.Secret = sKey;


                //连接对象转换Json 忽视为空的项目 
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;  //解决json这里面为空赋值问题
                string data = JsonConvert.SerializeObject(setGWMacInfo, Formatting.None, setting);

                // With the default empty sOldMac, the topic becomes
                // /user//custom/gateway/mac/edit.
                string sTopic_Search = editGatewayMacTopic.Replace("gw_id", sOldMac.Replace(".",""));
                string sFinalSendContent = CreatFinalSendContent(sTopic_Search, data);
                return Encoding.UTF8.GetBytes(sFinalSendContent);

            }
            catch
            {
                // Returns null on failure, e.g. when sOldMac is null and Replace throws.
                return null;
            }

        }
        #endregion

        /// <summary>
        /// Sent in the request body as appKey.
        /// </summary>
        public static string APP_KEY = "YOUR_APP_KEY";
        /// <summary>
        /// Only used as the tail of the signature input, never sent itself.
        /// </summary>
        public static string SECRET_KEY = "YOUR_SECRET_KEY";

        #region "//KnxProload公共回应内容"

        /// <summary>
        /// 平台Http公共回应
        /// </summary>
        [Serializable]
        public class CloudReceiveDataNew
        {
            //返回的状态码
            public int code { set; get; }

            /// <summary>
            /// Holds the raw JSON value of data; GetObjectbyPostURLToCloudNew returns it only when
            /// code is 0.
            /// </summary>
            public object data { set; get; }

            //回应的消息
            public string message { set; get; }
        }

        [Serializable]
        public class BaseCloudFeedback 
        {
            //返回的状态码
            public int code { set; get; }
            //返回服务器时间戳
            public string timestamp { set; get; }

            //请求是否成功
            public bool isSuccess { set; get; }
            //回应的消息
            public string message { set; get; }
        }

        [Serializable]
        public class KeyPostObj
        {
            public string appKey { get; set; }
            /// <summary>
            /// Unix seconds from GetTimestampInt.
            /// </summary>
            public long timestamp { get; set; }
            /// <summary>
            /// Null while GetLoginSign runs, then set to the MD5 result.
            /// </summary>
            public string sign { get; set; }
            public string supplier { get; set; }
            public string mac { get; set; }
            /// <summary>
            /// Taken from the sGatewayType argument.
            /// </summary>
            public string spk { get; set; }
        }


        /// <summary>
        /// Describes the same envelope shape that GetObjectbyPostURLToCloudNew unwraps by hand
        /// through CloudReceiveDataNew.
        /// </summary>
        [Serializable]
        public class GetKeyResponse: BaseCloudFeedback
        {
            //message字段已在父类中
            public GetKeyResponseObj data { get; set; }
        }

        [Serializable]
        public class GetKeyResponseObj
        {
            public string supplier { set; get; }
            public string mac { set; get; }
            public string spk { set; get; }
            /// <summary>
            /// The value GetKeyByMacFromCloud returns.
            /// </summary>
            public string deviceSecret { set; get; }
            public string creatTime { set; get; }
        }
        #endregion

        #region //设置网关MAC地址
        //设置网关地址新内容
        [Serializable]
        public class ResetDeviceWithSecret
        {
            public string id { set; get; }

            public string time_stamp { set; get; }

            /// <summary>
            /// A public field, which JSON.NET serializes along with properties, so it appears as
            /// "objects" in the message.
            /// </summary>
            public MacWithSecret objects;
        }

        [Serializable]
        public class MacWithSecret : ResetDeviceInfo
        {
            /// <summary>
            /// Serialized with its capitalized name; it stays null and is dropped unless
            /// ModifyGatewayMac is asked to set a secret.
            /// </summary>
            public string Secret { set; get; }
        }
        [Serializable]
        public class ResetDeviceInfo
        {
            /// <summary>
            /// Inherited field, serialized inside objects next to Secret.
            /// </summary>
            public string device_mac;
        }
        #endregion
    }
}
