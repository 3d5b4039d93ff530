// Stand-in for the Unity engine's UnityWebRequest: real HTTP, every URL sent to the server named by the setting SERVER_URL.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : YieldInstruction { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly string url;
        HttpContent content;

        public int timeout { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri) { content = new FormUrlEncodedContent(formData.fields) };

        // The exchange is done when this returns, so the yield that waits for it resumes at the next frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var server = new Uri(Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://127.0.0.1:5080");
            var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, new Uri(server, new Uri(url).PathAndQuery)) { Content = content };
            using var cancel = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
            try
            {
                using var response = client.Send(request, cancel.Token);
                downloadHandler.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (result == Result.ProtocolError) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>
        /// It releases nothing, where Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
