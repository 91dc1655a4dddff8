/*
 * Stand-in for the Unity engine's web requests (WWW, UnityWebRequest): they really fetch, at once.
 * A relative url is read against Application.dataPath, a file path or file:// url from disk, and
 * http(s) with HttpClient; a failure sets error.
 */
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        public bool isDone = true;
        public string error;
        public string text;

        /// <summary>
        /// The fetch runs to the end inside this constructor and isDone starts true, unlike Unity,
        /// where WWW downloads in the background and isDone turns true later.
        /// </summary>
        public WWW(string url)
        {
            byte[] data = Networking.UnityWebRequest.Fetch(url, out error, out _);
            text = data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data;
    }

    public class UnityWebRequestAsyncOperation
    {
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        public string error;
        public bool isHttpError, isNetworkError;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sends the header with the request.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            downloadHandler.data = Fetch(url, out error, out isHttpError);
            isNetworkError = error != null && !isHttpError;
            return new UnityWebRequestAsyncOperation();
        }

        // Releases the downloaded bytes.
        public void Dispose()
        {
            downloadHandler = null;
        }

        internal static byte[] Fetch(string url, out string error, out bool httpError)
        {
            error = null;
            httpError = false;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    var response = client.GetAsync(url).GetAwaiter().GetResult();
                    httpError = !response.IsSuccessStatusCode;
                    if (httpError)
                    {
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        return null;
                    }
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
                string path = url.StartsWith("file://") ? new Uri(url).LocalPath : Path.Combine(Application.dataPath, url);
                return File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
                return null;
            }
        }
    }
}
