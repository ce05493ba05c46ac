// Stand-in for Unity's UnityEngine.Networking web requests: a real HTTP request through System.Net.Http, made when
// SendWebRequest is called and complete when it returns; with GAME_OFFLINE=1 every request fails as a network error.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// One shared client with a fixed 10-second timeout serves every request, whereas Unity's
        /// timeout defaults to none and is set per request.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage request;

        public string url { get; }
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public bool isDone { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            request = new HttpRequestMessage(new HttpMethod(method), url);
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest(uri, "POST")
        {
            uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData)) { contentType = "application/x-www-form-urlencoded" },
            downloadHandler = new DownloadHandlerBuffer()
        };

        public void SetRequestHeader(string name, string value)
        {
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && uploadHandler != null) uploadHandler.contentType = value;
            else request.Headers.TryAddWithoutValidation(name, value);
        }

        /// <summary>
        /// The whole exchange runs inside this call and blocks the caller until a response or
        /// failure arrives, whereas Unity's SendWebRequest returns at once and its operation
        /// finishes in a later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                // Unity sends regardless of internetReachability, whereas here NotReachable fails
                // the request as a network error before anything is sent.
                if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("Cannot resolve destination host");
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
                }
                HttpResponseMessage response = client.Send(request);
                responseCode = (long)response.StatusCode;
                byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (downloadHandler != null) downloadHandler.data = body;
                if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            isDone = true;
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true };
        }

        public void Dispose() => request.Dispose();
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    // The downloaded image is not decoded: the texture is a blank placeholder.
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D blank;
        public Texture2D texture => data == null ? null : blank ??= new Texture2D(2, 2);
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
    }
}
