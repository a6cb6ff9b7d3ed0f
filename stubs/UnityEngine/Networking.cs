// Stand-in for Unity's networking module (UnityEngine.Networking, WWWForm, AsyncOperation): real transfers
// handed on to HttpClient, local files read from disk, images decoded with StbImageSharp. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public class AsyncOperation
    {
        private readonly List<Action<AsyncOperation>> callbacks = new List<Action<AsyncOperation>>();

        public bool isDone { get; private set; }

        /// <summary>A handler added after the operation is done is called at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                lock (callbacks)
                {
                    if (!isDone)
                    {
                        callbacks.Add(value);
                        return;
                    }
                }
                value(this);
            }
            remove
            {
                lock (callbacks) callbacks.Remove(value);
            }
        }

        internal void Finish()
        {
            Action<AsyncOperation>[] due;
            lock (callbacks)
            {
                isDone = true;
                due = callbacks.ToArray();
            }
            foreach (var callback in due) callback(this);
        }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };

        /// <summary>The fields urlencoded.</summary>
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&",
            fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private static readonly HttpClient client = new HttpClient();
        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public Result result { get; private set; }

        public string error { get; private set; }

        public long responseCode { get; private set; }

        public ulong downloadedBytes { get; private set; }

        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, "POST")
        {
            downloadHandler = new DownloadHandlerBuffer(),
            uploadHandler = new UploadHandlerRaw(formData.data) { contentType = formData.headers["Content-Type"] }
        };

        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, "DELETE");

        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, "HEAD");

        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;

        public string GetResponseHeader(string name) => responseHeaders.TryGetValue(name, out var value) ? value : null;

        /// <summary>Starts the transfer and returns at once; the operation is done when the transfer is.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Calling SendWebRequest a second time starts another transfer on the same request
            // here, where Unity throws InvalidOperationException.
            var operation = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(async () =>
            {
                await Transfer();
                isDone = true;
                // Finish, and so every completed handler, runs on a thread-pool thread here,
                // unlike Unity, which raises completed on the main thread.
                operation.Finish();
            });
            return operation;
        }

        private async Task Transfer()
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) await Fetch();
                else ReadLocal(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            finally
            {
                downloadHandler?.Complete();
            }
            if (result == Result.Success && downloadHandler?.error != null)
            {
                result = Result.DataProcessingError;
                error = downloadHandler.error;
            }
        }

        private async Task Fetch()
        {
            using var request = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
                requestHeaders.TryAdd("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (var header in requestHeaders)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
            responseCode = (long)response.StatusCode;
            foreach (var header in response.Headers.Concat(response.Content.Headers))
                responseHeaders[header.Key] = string.Join(", ", header.Value);
            using var body = await response.Content.ReadAsStreamAsync();
            var buffer = new byte[81920];
            for (int read; (read = await body.ReadAsync(buffer)) > 0; downloadedBytes += (ulong)read)
                downloadHandler?.Receive(buffer, read);
            result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            if (result == Result.ProtocolError) error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
        }

        private void ReadLocal(string path)
        {
            if (!File.Exists(path))
            {
                result = Result.ConnectionError;
                error = "Cannot read file: " + path;
                return;
            }
            var bytes = File.ReadAllBytes(path);
            downloadHandler?.Receive(bytes, bytes.Length);
            downloadedBytes = (ulong)bytes.Length;
            result = Result.Success;
        }

        public void Dispose() => downloadHandler?.Dispose();
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }

        public string contentType { get; set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    /// <summary>Keeps the received body in memory. A body it can't process ends the request in DataProcessingError.</summary>
    public class DownloadHandler : IDisposable
    {
        private readonly MemoryStream received = new MemoryStream();

        public bool isDone { get; private set; }

        /// <summary>Why the received body could not be processed, null when it could.</summary>
        public string error { get; protected set; }

        public byte[] data => received.ToArray();

        public string text => Encoding.UTF8.GetString(data);

        internal virtual void Receive(byte[] buffer, int count) => received.Write(buffer, 0, count);

        internal virtual void Complete() => isDone = true;

        public virtual void Dispose() => received.Dispose();
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>The decoded image, null when the bytes are no image.</summary>
        public Texture2D texture { get; private set; }

        public static Texture2D GetContent(UnityWebRequest www) => ((DownloadHandlerTexture)www.downloadHandler).texture;

        internal override void Complete()
        {
            base.Complete();
            try
            {
                // The image is decoded only to read its width and height; the Texture2D keeps no
                // pixels, unlike Unity's, which loads them into the texture.
                var image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                texture = new Texture2D(image.Width, image.Height);
            }
            catch (Exception e)
            {
                error = "Texture decode failed: " + e.Message;
            }
        }
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        private readonly string url;

        /// <summary>
        /// audioType is ignored here and the bytes are not decoded, unlike Unity, which decodes the
        /// clip according to that type.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType)
        {
            this.url = url;
        }

        /// <summary>A clip made from the received bytes and named after the URL's file, null when there are none.</summary>
        public AudioClip audioClip { get; private set; }

        internal override void Complete()
        {
            base.Complete();
            if (data.Length > 0) audioClip = new AudioClip(data) { name = Path.GetFileName(url) };
        }
    }

    /// <summary>Creates or opens its file when constructed and writes the body into it as it arrives.</summary>
    public class DownloadHandlerFile : DownloadHandler
    {
        private readonly FileStream file;

        public DownloadHandlerFile(string path, bool append)
        {
            file = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        }

        internal override void Receive(byte[] buffer, int count) => file.Write(buffer, 0, count);

        internal override void Complete()
        {
            base.Complete();
            file.Dispose();
        }

        public override void Dispose()
        {
            file.Dispose();
            base.Dispose();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
    }
}
