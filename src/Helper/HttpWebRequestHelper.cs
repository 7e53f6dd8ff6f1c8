/*
 * Sends simple HTTP POST and GET requests and returns the whole response body as a UTF-8 string.
 * Both request methods build an HttpWebRequest and share one reader. A WebClient subclass adds a
 * settable timeout to each request it creates.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Eps.WebService.Helper
{
    /// <summary>
    /// Http请求帮助类
    /// </summary>
    public static class HttpWebRequestHelper
    {
        /// <summary>
        /// POST请求，isForm为false时以JSON提交
        /// </summary>
        public static string GetRequestByPost(string url, string postData, bool isForm)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = isForm ? "application/x-www-form-urlencoded" : "application/json; charset=utf-8";
            // A null body is sent as zero bytes.
            byte[] data = Encoding.UTF8.GetBytes(postData ?? "");
            // Length counts UTF-8 bytes, not characters, so "中文" is 6 bytes.
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            return ReadResponse(request);
        }

        public static string GetRequestByGet(string url, string query)
        {
            // The query is appended exactly as given, so callers must URL-encode it.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.IsNullOrEmpty(query) ? url : url + "?" + query);
            request.Method = "GET";
            return ReadResponse(request);
        }

        private static string ReadResponse(WebRequest request)
        {
            // GetResponse throws WebException for error status codes, so an error body is never
            // returned.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// 可设置超时时间（毫秒）的WebClient
    /// </summary>
    public class WebClientEx : WebClient
    {
        /// <summary>
        /// Defaults to 100000 ms, which is the same 100 seconds WebRequest uses by default.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }
    }
}
