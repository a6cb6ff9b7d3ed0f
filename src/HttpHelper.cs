/*
 * Wraps Unity's UnityWebRequest, with UniTask awaiting, into helpers for authorized JSON and form
 * requests, and for cached downloads of textures, audio, video files and 3D models. Post<T> and
 * Get<T> add a Bearer header from Token and hand the request to Send<T>, which deserializes the
 * response with Newtonsoft.Json and reports the outcome through an optional callback.
 * DownLoadTexture and DownLoadAudio name files by the MD5 of the URL and check the disk first.
 * They fetch through Download<T> and write new data with SaveFile. GetModel and DownLoadVideo
 * fetch through DownLoad, which resumes partial files with a HEAD request and a ranged GET. The
 * state is static and shared by every caller: the token, a texture cache, a model cache and a
 * lazily resolved asset loader.
 */
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using static UnityEngine.Networking.UnityWebRequest;
using QFramework;

namespace CR
{
    /// <summary>
    /// Every member is static, so the caches and the token are shared by all callers in the
    /// process.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Maps a model URL to a template GameObject. A null value marks a load still in progress.
        /// Callers receive Instantiate copies and never the template itself.
        /// </summary>
        private static Dictionary<string, GameObject> cachedGO = new Dictionary<string, GameObject>();
        /// <summary>
        /// Keyed by the MD5 hex of a texture URL. The value is null while the first load runs and
        /// the Texture2D afterwards.
        /// </summary>
        private static Dictionary<string, object> cached = new Dictionary<string, object>();
        /// <summary>
        /// Each read of Token logs how many reads there have been since the last non-empty
        /// assignment, and every request builder reads it once.
        /// </summary>
        public static string Token
        {
            get
            {
                LogKit.I($"请求次数{++count}");
                return token;
            }
            set
            {
                // Null or empty values are ignored, so an existing token cannot be blanked through
                // this setter, and the read count restarts only when a real token arrives.
                if (!string.IsNullOrEmpty(value))
                {
                    count = 0;
                    token = value;
                }
            }
        }
        private static int count;
        private static string token;
        /// <summary>
        /// Substrings stripped, in array order, from URL-derived file names by CheckFileName. For
        /// example, "my file?.glb" becomes "myfile.glb".
        /// </summary>
        private static string[] illegalFileNameParts = new string[] { " ", "/", "\"", @"\", @"\/", ":", "*", "?", "<", ">", "|", "\r\n" };
        private static IAssetLoader assetLoader;

        /// <summary>
        /// Resolved from the QFramework container on first use, then reused for all later model
        /// loads.
        /// </summary>
        private static IAssetLoader AssetLoader
        {
            get
            {
                if (assetLoader == null)
                {
                    assetLoader = QFramework.Example.MainContainer.Container.Resolve<IAssetLoader>();
                }
                return assetLoader;
            }
        }

        public static async UniTask<Sprite> GetSpriteFromStreamingAsset(string path)
        {
            UnityWebRequest webRequest = UnityWebRequestTexture.GetTexture("file://" + path);
            // UniTask throws UnityWebRequestException when the result is not Success. Catching it
            // here lets the code inspect webRequest.result instead of unwinding.
            try { await webRequest.SendWebRequest(); } catch (UnityWebRequestException) { }
            // Only ConnectionError counts as failure here. Any other result goes on to read the
            // texture content.
            if (webRequest.result == Result.ConnectionError)
            {
                LogKit.E("GetSpriteFromStreamingAsset error: " + path + " " + webRequest.error);
                webRequest.Dispose();
                return null;
            }
            else
            {
                Texture2D texture = DownloadHandlerTexture.GetContent(webRequest);
                webRequest.Dispose();
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                return sprite;
            }
        }
        /// <summary>
        /// 下载图片转SpRite
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async UniTask<Sprite> DownloadSprite(string url, string filePath = null)
        {
            // Textures come from the shared cache, so sprites made for the same URL share one
            // Texture2D. A failed load gives null.
            Texture2D texture = await DownLoadTexture(url, filePath);
            Sprite sprite = null;
            if (texture != null)
            {
                sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
            }
            return sprite;
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static async UniTask<Texture2D> DownLoadTexture(string url, string filePath = null)
        {
            // The 32-character hex hash has no path characters and stays the same across runs, so
            // it serves both as the memory key and as the disk file name.
            string fileName = GetMd5Hash(url);
            if (cached.ContainsKey(fileName))
            {
                // A null entry means another caller is already loading this URL. Later callers
                // poll every 10 ms until that load stores its texture, or drops the entry when it
                // fails, so each URL is fetched once per session unless its load fails.
                while (cached.TryGetValue(fileName, out var entry) && entry == null)
                {
                    await Task.Delay(10);
                }
                return cached.GetValueOrDefault(fileName) as Texture2D;
            }
            else
            {
                // The placeholder is added before the first await, so a second call for the same
                // URL that starts after this point waits instead of fetching again.
                cached.Add(fileName, null);
            }
            // A caller-supplied filePath is treated as a folder, and the hashed name is appended
            // to it.
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = LocalFilePath.AssetsFolder + LocalFilePath.ImageFolder + fileName;
            }
            else
            {
                filePath = Path.Combine(filePath, fileName);
            }
            bool localExist = File.Exists(filePath);
            // When the file is already on disk, its local path goes to Download instead of the
            // URL, and nothing is written back.
            UnityWebRequest webRequest = await Download<DownloadHandlerTexture>(localExist ? filePath : url);
            if (!localExist)
            {
                if (webRequest?.downloadHandler?.data != null)
                {
                    // SaveFile is not awaited, so the texture is returned while the bytes may
                    // still be going to disk.
                    SaveFile(filePath, webRequest.downloadHandler.data);
                }
            }
            // Download returns null on failure, and the null-conditional chain then gives a null
            // texture.
            var texture = ((DownloadHandlerTexture)webRequest?.downloadHandler)?.texture;
            webRequest?.Dispose();
            // A failed load drops the placeholder, so waiting callers stop polling and get null,
            // and a later call tries the URL again.
            if (texture != null) cached[fileName] = texture; else cached.Remove(fileName);
            return texture;
        }

        /// <summary>
        /// Uses the same disk cache scheme as textures but keeps no memory cache, so each call
        /// builds a new request and a new AudioClip.
        /// </summary>
        public static async UniTask<AudioClip> DownLoadAudio(string url)
        {
            string fileName = GetMd5Hash(url);
            //填充到缓存文件夹
            string filePath = LocalFilePath.AssetsFolder + LocalFilePath.AudioFolder + fileName;
            bool local = File.Exists(filePath);
            UnityWebRequest webRequest = await Download<DownloadHandlerAudioClip>(local ? filePath : url);

            if (!local)
            {
                if (webRequest?.downloadHandler?.data != null)
                {
                    SaveFile(filePath, webRequest.downloadHandler.data);
                }
            }
            var audio = ((DownloadHandlerAudioClip)webRequest?.downloadHandler)?.audioClip;
            webRequest?.Dispose();
            return audio; 
        }

        /// <summary>
        /// Chooses a download handler by T. Any other T keeps the buffer handler that
        /// UnityWebRequest.Get installs. On success, the caller owns the returned request and must
        /// dispose it.
        /// </summary>
        public static async UniTask<UnityWebRequest> Download<T>(string url) where T : DownloadHandler
        {
            var webRequest = UnityWebRequest.Get(url);
            if (typeof(T) == typeof(DownloadHandlerAudioClip))
            {
                // Audio is always decoded as MPEG, whatever the file's extension.
                AudioType audioType = AudioType.MPEG;
                webRequest.downloadHandler = new DownloadHandlerAudioClip(url, audioType);
            }
            else if (typeof(T) == typeof(DownloadHandlerTexture))
            {
                webRequest.downloadHandler = new DownloadHandlerTexture();
            }
            try { await webRequest.SendWebRequest(); } catch (UnityWebRequestException) { }
            // Any non-Success result (connection, protocol or data processing) is logged, and the
            // request is disposed and replaced by null.
            if (webRequest.result != Result.Success)
            {
                LogKit.E(url + "    " + webRequest.error);
                webRequest.Dispose();
                return null;
            }
            return webRequest;
        }


        /// <summary>
        /// The content-type header is copied from the form's own headers, so the encoding the form
        /// chose is declared. Extra headers are set after Authorization and can replace it. The
        /// request is returned undisposed even when it failed.
        /// </summary>
        public static async UniTask<UnityWebRequest> Post(string url, WWWForm form, Dictionary<string, string> headers = null)
        {
            LogKit.I($"Post {url} {form}");
            UnityWebRequest webRequest = UnityWebRequest.Post(url, form);
            webRequest.SetRequestHeader(API.HttpContentType, form.headers[API.HttpContentType]);
            webRequest.SetRequestHeader("Authorization", "Bearer " + Token);
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    webRequest.SetRequestHeader(item.Key, item.Value);
                }
            }
            try { await webRequest.SendWebRequest(); } catch (UnityWebRequestException) { }
            LogKit.I(webRequest.result);
            return webRequest;
        }

        /// <summary>
        /// Form variant: sends no extra headers to Send. The using block disposes the request after
        /// Send finishes. Any exception is logged and gives default(T).
        /// </summary>
        public static async UniTask<T> Post<T>(string url, WWWForm form, Action<bool, long, string> resultAct = null)
        {
            try
            {
                using (UnityWebRequest webRequest = UnityWebRequest.Post(url, form))
                {
                    webRequest.SetRequestHeader(API.HttpContentType, form.headers[API.HttpContentType]);
                    webRequest.SetRequestHeader("Authorization", "Bearer " + Token);
                    return await HttpHelper.Send<T>(webRequest, null, resultAct);
                }
            }
            catch (Exception e)
            {
                LogKit.E(e);
                return default;
            }
        }

        /// <summary>
        /// JSON variant: the body is the UTF-8 bytes of json. A DownloadHandlerBuffer is attached
        /// because a request built with this constructor has no download handler, and Send reads
        /// downloadHandler.text.
        /// </summary>
        public static async UniTask<T> Post<T>(string url, string json, Dictionary<string, string> headers = null, Action<bool, long, string> resultAct = null)
        {
            using (UnityWebRequest webRequest = new UnityWebRequest(url, "POST"))
            {
                try
                {
                    webRequest.SetRequestHeader(API.HttpContentType, "application/json;charset=utf-8");
                    webRequest.SetRequestHeader("Authorization", "Bearer " + Token);
                    byte[] bodyRaw = Encoding.UTF8.GetBytes(json);
                    webRequest.uploadHandler = new UploadHandlerRaw(bodyRaw);
                    webRequest.downloadHandler = new DownloadHandlerBuffer();
                    return await HttpHelper.Send<T>(webRequest, headers, resultAct);
                }
                catch (Exception e)
                {
                    LogKit.E(e.Message);
                    return default;
                }
            }
        }

        /// <summary>
        /// On success, resultAct receives the raw response text once it has deserialized. On
        /// failure, it receives the server's "message" or the response text.
        /// </summary>
        private static async UniTask<T> Send<T>(UnityWebRequest webRequest, Dictionary<string, string> headers = null, Action<bool, long, string> resultAct = null)
        {
            try
            {
                // Headers are applied last, so a caller's value for Content-Type or Authorization
                // replaces the default set by Post or Get.
                if (headers != null)
                {
                    foreach (var item in headers)
                    {
                        webRequest.SetRequestHeader(item.Key, item.Value);
                    }
                }
                // With UniTask, a non-success result normally throws here, so most failures reach
                // the catch block rather than the branch below.
                await webRequest.SendWebRequest();
                if (webRequest.result != Result.Success)
                {
                    resultAct?.Invoke(false, webRequest.responseCode, webRequest.error);
                    LogKit.E(webRequest.error);
                    return default;
                }
                else
                {
                    LogKit.I(webRequest.downloadHandler.text);
                    // Deserialization runs before the callback. If the text doesn't parse as T,
                    // the catch block reports failure instead of success.
                    T data = JsonConvert.DeserializeObject<T>(webRequest.downloadHandler.text);
                    resultAct?.Invoke(true, webRequest.responseCode, webRequest.downloadHandler.text);
                    return data;
                }
            }
            catch (Exception e)
            {
                // Reached when the request fails, or deserialization or the callback throws. The
                // response text is reused to report a server "message" field when one is present.
                var str = webRequest.downloadHandler.text;
                LogKit.E($"code={webRequest.responseCode}  error={webRequest.error} text={str}");
                if (!string.IsNullOrEmpty(str))
                {
                    //获取message
                    Match match = Regex.Match(str, @"""message"":""(.*?)""");
                    // For a body {"code":1,"message":"token expired"}, group 1 is "token expired".
                    // Without a match, the whole response text is passed on.
                    if (match.Success)
                    {
                        str = match.Groups[1].Value;
                    }
                }
                resultAct?.Invoke(false, webRequest.responseCode, str == null ? "" : Regex.Unescape(str));
                return default;
            }
        }

        /// <summary>
        /// Only the exact strings "Get" and "Delete" are accepted. Any other method returns null
        /// without sending. The caller disposes the returned request and checks its result.
        /// </summary>
        public static async UniTask<UnityWebRequest> WebRequest(string method, string url, Dictionary<string, string> headers = null)
        {
            UnityWebRequest webRequest;
            switch (method)
            {
                case "Get":
                    webRequest = UnityWebRequest.Get(url);
                    break;
                case "Delete":

                    webRequest = UnityWebRequest.Delete(url);
                    break;
                default:
                    return default;
            }
            webRequest.SetRequestHeader(API.HttpContentType, "application/json");
            webRequest.SetRequestHeader("Authorization", "Bearer " + Token);
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    webRequest.SetRequestHeader(item.Key, item.Value);
                }
            }
            try { await webRequest.SendWebRequest(); } catch (UnityWebRequestException) { }
            return webRequest;
        }

        /// <summary>
        /// Builds a GET with JSON content type and the Bearer token, then relies on Send for the
        /// result, callback and error handling.
        /// </summary>
        public static async UniTask<T> Get<T>(string url, Dictionary<string, string> headers = null, Action<bool, long, string> resultAct = null)
        {
            using (var webRequest = UnityWebRequest.Get(url))
            {
                try
                {
                    webRequest.SetRequestHeader(API.HttpContentType, "application/json");
                    webRequest.SetRequestHeader("Authorization", "Bearer " + Token);
                    return await HttpHelper.Send<T>(webRequest, headers, resultAct);
                }
                catch (Exception e)
                {
                    LogKit.E(e.Message);
                    return default;
                }
            }
        }

        /// <summary>
        /// Saves the video under the sanitized last segment of the URL. DownLoad is started without
        /// awaiting, so this returns before the file is complete.
        /// </summary>
        public static void DownLoadVideo(string url)
        {
            string fileName = CheckFileName(Path.GetFileName(url));
            string filePath = LocalFilePath.AssetsFolder + LocalFilePath.VideoFolder + fileName;
            DownLoad(url, filePath);
        }

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="path">文件路径</param>
        public static async UniTask DownLoad(string url, string path)
        {
            // A HEAD request learns the full file size without downloading the body.
            UnityWebRequest request = UnityWebRequest.Head(url);
            try { await request.SendWebRequest(); } catch (UnityWebRequestException) { }
            if (!string.IsNullOrEmpty(request.error))
            {
                LogKit.E("获取下载的文件大小失败");
                request.Dispose();
                return;
            }
            // ulong.Parse throws if Content-Length is absent or not numeric. Nothing here catches
            // it, so the exception ends the returned task.
            ulong totalLength = ulong.Parse(request.GetResponseHeader("Content-Length"));
            LogKit.I("获取大小" + totalLength);
            request.Dispose();

            var download = UnityWebRequest.Get(url);
            //斷點續傳 
            download.downloadHandler = new DownloadHandlerFile(path, true);
            var fileInfo = new FileInfo(path);
            var oldLength = (ulong)fileInfo.Length;
            LogKit.I("文件总共大小:" + oldLength + ",totalLength=" + totalLength);
            // With 1000 bytes on disk and a 5000-byte file, this asks for "bytes=1000-", which is
            // the remaining 4000 bytes.
            download.SetRequestHeader("Range", "bytes=" + oldLength + "-");
            // When the file on disk is already complete, nothing is sent, download.error stays
            // empty, and success is logged.
            if (oldLength < totalLength)
            {
                download.SendWebRequest();
                while (!download.isDone)
                {
                    // Progress counts the bytes already on disk. With 1000 old bytes, 2000 new
                    // bytes and 5000 in total, it is 0.6.
                    var progress = (download.downloadedBytes + oldLength) / (double)totalLength;
                    LogKit.I("下载进度" + progress);
                    await Task.Delay(1);
                }
            }
            if (string.IsNullOrEmpty(download.error))
                LogKit.I("下载成功" + path);
            else
                LogKit.E("下载失败" + download.error);
            download.Dispose();
        }

        /// <summary>
        /// 获取一个3D模型
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async UniTask<GameObject> GetModel(string url)
        {
            // Later callers poll every 100 ms until the first load stores a template. They then
            // get their own clone.
            if (cachedGO.ContainsKey(url))
            {
                while (cachedGO[url] == null)
                {
                    await Task.Delay(100);
                }
                return GameObject.Instantiate(cachedGO[url]);
            }
            // The null placeholder is stored before any await, so concurrent calls for this URL
            // wait instead of downloading too.
            CacheGO(url, null);
            string fileName = CheckFileName(Path.GetFileName(url));
            // Unlike textures, the model file is named after the URL's last segment. Two URLs
            // ending in the same file name share one file in streamingAssetsPath.
            string filePath = Application.streamingAssetsPath + "/" + fileName;
            if (!File.Exists(filePath))
            {
                await DownLoad(url, filePath);
            }
            // Checked again because DownLoad logs failures instead of throwing and may leave no
            // file behind.
            if (File.Exists(filePath))
            {
                try
                {
                    var go = await AssetLoader.LoadModelFromFile(filePath);
                    CacheGO(url, go);
                    // The template is deactivated so the cached original stays hidden. Its clones
                    // start inactive too, since Instantiate copies the active state.
                    go.SetActive(false);
                    return GameObject.Instantiate(cachedGO[url]);
                }
                catch (Exception e)
                {
                    LogKit.E(e);
                }
            }
            // If neither the download nor the disk produced a file that loads, an empty GameObject
            // is cached and returned. This stops waiting callers from polling forever.
            var gameObject = new GameObject();
            CacheGO(url, gameObject);
            return gameObject;
        }

        /// <summary>
        /// Adds or replaces the entry, so a placeholder becomes the loaded template.
        /// </summary>
        private static void CacheGO(string url, GameObject go)
        {
            if (!cachedGO.ContainsKey(url))
            {
                cachedGO.Add(url, go);
            }
            else
            {
                cachedGO[url] = go;
            }
        }



        /// <summary>
        /// Posts mobile and password as form fields without an Authorization header. On success,
        /// the token from the JSON data is written straight to the field, which bypasses the Token
        /// setter's empty check and count reset.
        /// </summary>
        public static async UniTask Login(string uName, string pwd)
        {
            //添加一个表单
            WWWForm form = new WWWForm();

            form.AddField("mobile", uName);
            form.AddField("password", pwd);
            using (UnityWebRequest webRequest = UnityWebRequest.Post(API.BASE_URL + API.LOGIN, form))
            {
                try { await webRequest.SendWebRequest(); } catch (UnityWebRequestException) { }
                if (webRequest.result != Result.Success)
                {
                    LogKit.E(webRequest.error ?? "");
                }
                else
                {
                    JsonData<LoginData> jsonData = JsonConvert.DeserializeObject<JsonData<LoginData>>(webRequest.downloadHandler.text);
                    if (jsonData != null)
                        token = jsonData.data.token;
                    LogKit.I("login response received");
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. The target folder has to exist already, or
        /// FileStream throws.
        /// </summary>
        public static async UniTask SaveFile(string filePath, byte[] data)
        {
            LogKit.I(filePath);
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                await fs.WriteAsync(data, 0, data.Length);
                fs.Close();
            }
        }

        /// <summary>
        /// Removes the substrings in illegalFileNameParts one after another with plain Replace
        /// calls, which also remove spaces and line breaks.
        /// </summary>
        private static string CheckFileName(string fileName)
        {
            foreach (var str in illegalFileNameParts)
            {
                fileName = fileName.Replace(str, "");
            }
            return fileName;
        }
        /// <summary>
        /// 对字符串进行MD5加密
        /// </summary>
        /// <param name="input">要加密的字符串</param>
        /// <returns>加密后的MD5值</returns>
        private static string GetMd5Hash(string input)
        {
            // 创建MD5对象
            byte[] output = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            // 将加密后的结果转化为字符串
            StringBuilder str = new StringBuilder();
            // Each of the 16 hash bytes becomes two lowercase hex digits, giving 32 characters in
            // total. For example, byte 10 becomes "0a".
            foreach (byte item in output)
            {
                str.Append(item.ToString("x2")); // 10进制转16进制不足两位 补0
            }
            return str.ToString();
        }
    }
}
