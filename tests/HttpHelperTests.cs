/*
 * Drives HttpHelper against the shared in-process TestServer: each test sets a status and body for
 * a route, calls a helper, then checks what the helper returned and which requests the server
 * recorded. Route names get a Guid prefix, so tests that share the server and the helpers' caches
 * never reach each other's routes or cached files. The download tests also inspect the files the
 * helpers write under the LocalFilePath folders, named by the MD5 hex of the URL, and poll for
 * them because those writes finish after the call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using CR;
using UnityEngine;
using Xunit;

public class HttpHelperTests
{
    /// <summary>
    /// One server serves every test here; Routes maps a path to a status and body, and Seen lists
    /// the requests that reached a path.
    /// </summary>
    private static readonly TestServer server = TestServer.Instance;
    private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");

    /// <summary>
    /// The Guid in "N" format adds 32 hex digits in front of the name, so each path is unique and
    /// keeps its extension.
    /// </summary>
    private static string Unique(string name) => Guid.NewGuid().ToString("N") + name;

    private static byte[] Utf8(string text) => Encoding.UTF8.GetBytes(text);

    /// <summary>
    /// Lowercase hex MD5 of the UTF-8 URL, the name the helpers' cache files are expected to have.
    /// </summary>
    private static string Md5(string url) => Convert.ToHexStringLower(MD5.HashData(Utf8(url)));

    [Fact]
    public async Task LoginKeepsTheTokenForLaterCalls()
    {
        var token = Unique("token");
        server.Routes["login"] = (200, Utf8("{\"data\":{\"token\":\"" + token + "\"}}"));
        await HttpHelper.Login("13800000000", "secret");
        // The credentials are sent as a form body.
        Assert.Equal("mobile=13800000000&password=secret", server.Seen("login").Last().Body);
        // A second login answered with 401 must leave the first token in place, because the check
        // below counts only requests that carry the first token.
        server.Routes["login"] = (401, Utf8("{\"data\":{\"token\":\"refused\"}}"));
        await HttpHelper.Login("13800000000", "wrong");

        var path = Unique("me");
        server.Routes[path] = (200, Utf8("{}"));
        await HttpHelper.Get<object>(server.Url + path);
        await HttpHelper.Post<object>(server.Url + path, "{}");
        // Both Get and Post send the stored token as a Bearer header.
        Assert.Equal(2, server.Seen(path).Count(r => r.Headers["Authorization"] == "Bearer " + token));
    }

    [Fact]
    public async Task JsonCallsReturnTheAnswerAndReportIt()
    {
        var results = new List<(bool, long, string)>();
        // The callback receives success, status code and text; the tests read its last entry to
        // see the latest call.
        Action<bool, long, string> report = (ok, code, text) => results.Add((ok, code, text));
        var path = Unique("json");
        server.Routes[path] = (200, Utf8("{\"id\":7,\"name\":\"seven\"}"));
        var got = await HttpHelper.Get<IDNameData>(server.Url + path, new Dictionary<string, string> { ["X-Extra"] = "1" }, report);
        Assert.Equal("seven", got.name);
        // On success the callback receives the raw body.
        Assert.Equal((true, 200L, "{\"id\":7,\"name\":\"seven\"}"), results.Last());
        Assert.Equal("1", server.Seen(path).Last().Headers["X-Extra"]);
        var posted = await HttpHelper.Post<IDNameData>(server.Url + path, "{\"q\":1}", null, report);
        // The numeric id 7 is read into the string id as "7".
        Assert.Equal("7", posted.id);
        // A string body is posted as JSON with a UTF-8 charset header.
        Assert.Equal(("{\"q\":1}", "application/json;charset=utf-8"), (server.Seen(path).Last().Body, server.Seen(path).Last().Headers["Content-Type"]));

        var refused = Unique("refused");
        server.Routes[refused] = (500, Utf8("boom"));
        // A 500 gives null for a reference type, and the raw body is reported.
        Assert.Null(await HttpHelper.Get<IDNameData>(server.Url + refused, null, report));
        Assert.Equal((false, 500L, "boom"), results.Last());

        var wrong = Unique("wrong");
        server.Routes[wrong] = (200, Utf8("{\"message\":\"no \\u4f60 here\",\"data\":[]}"));
        Assert.Equal(0, await HttpHelper.Post<int>(server.Url + wrong, "{}", null, report));
        Assert.Equal((false, 200L, "no 你 here"), results.Last());
    }

    [Fact]
    public async Task FormsAndMethodsReachTheServer()
    {
        var path = Unique("form");
        server.Routes[path] = (200, Utf8("{\"id\":\"1\",\"name\":\"n\"}"));
        var form = new WWWForm();
        // The space goes out percent-encoded as %20 in the urlencoded body.
        form.AddField("a", "1 2");
        Assert.Equal("n", (await HttpHelper.Post<IDNameData>(server.Url + path, form)).name);
        // This overload returns the request itself, which the caller must dispose.
        using (var raw = await HttpHelper.Post(server.Url + path, form, new Dictionary<string, string> { ["X-Extra"] = "2" }))
            Assert.Equal(200, raw.responseCode);
        Assert.All(server.Seen(path), r => Assert.Equal(("a=1%202", "application/x-www-form-urlencoded"), (r.Body, r.Headers["Content-Type"])));
        Assert.Equal("2", server.Seen(path).Last().Headers["X-Extra"]);

        (await HttpHelper.WebRequest("Get", server.Url + path)).Dispose();
        (await HttpHelper.WebRequest("Delete", server.Url + path)).Dispose();
        // A method name the helper doesn't handle gives null and sends nothing, so the method list
        // below has only four entries.
        Assert.Null(await HttpHelper.WebRequest("Put", server.Url + path));
        // The methods passed as "Get" and "Delete" arrive in upper case.
        Assert.Equal(new[] { "POST", "POST", "GET", "DELETE" }, server.Seen(path).Select(r => r.Method));
        using (var missing = await HttpHelper.Post(server.Url + Unique("none"), form))
            Assert.Equal(UnityEngine.Networking.UnityWebRequest.Result.ProtocolError, missing.result);
        using (var missing = await HttpHelper.WebRequest("Get", server.Url + Unique("none")))
            Assert.Equal(404, missing.responseCode);
    }

    /// <summary>
    /// Wraps the call so Task.WhenAll below can start two downloads of one URL together.
    /// </summary>
    private static async Task<Texture2D> LoadTexture(string url) => await HttpHelper.DownLoadTexture(url);

    [Fact]
    public async Task ImagesAreFetchedOnceAndKeptOnDisk()
    {
        var path = Unique("image.png");
        var url = server.Url + path;
        server.Routes[path] = (200, Png);
        var texture = await HttpHelper.DownLoadTexture(url);
        Assert.Equal((3, 2), (texture.width, texture.height));
        // The second call returns the same Texture2D object, served from memory.
        Assert.Same(texture, await HttpHelper.DownLoadTexture(url));
        Assert.Equal(3, (await HttpHelper.DownloadSprite(url)).rect.width);
        // The texture, the cached texture and the sprite together cost one request.
        Assert.Single(server.Seen(path));
        var file = LocalFilePath.AssetsFolder + LocalFilePath.ImageFolder + Md5(url);
        // The cache file is written in the background, so the test waits until it has the full
        // length.
        await Wait.Until(() => File.Exists(file) && new FileInfo(file).Length == Png.Length);

        var onDisk = server.Url + Unique("disk.png");
        // A file already in the cache folder under the URL's hash is used without a request, since
        // this URL has no route.
        File.WriteAllBytes(LocalFilePath.AssetsFolder + LocalFilePath.ImageFolder + Md5(onDisk), Png);
        Assert.Equal(2, (await HttpHelper.DownLoadTexture(onDisk)).height);

        var later = Unique("later.png");
        // Two concurrent loads of a route that doesn't exist must both finish with null, within
        // ten seconds.
        var failed = await Task.WhenAll(LoadTexture(server.Url + later), LoadTexture(server.Url + later)).WaitAsync(TimeSpan.FromSeconds(10));
        Assert.All(failed, Assert.Null);
        // Adding the route afterwards lets the next load succeed, so a failed load is not cached.
        server.Routes[later] = (200, Png);
        Assert.Equal(3, (await HttpHelper.DownLoadTexture(server.Url + later)).width);

        var text = Unique("text.png");
        server.Routes[text] = (200, Utf8("<html>no image</html>"));
        // A body that isn't an image gives null and is not written to disk, so the second attempt
        // asks the server again, for two requests in all.
        Assert.Null(await HttpHelper.DownLoadTexture(server.Url + text));
        Assert.False(File.Exists(LocalFilePath.AssetsFolder + LocalFilePath.ImageFolder + Md5(server.Url + text)));
        Assert.Null(await HttpHelper.DownLoadTexture(server.Url + text));
        Assert.Equal(2, server.Seen(text).Count);

        var local = Path.Combine(Application.streamingAssetsPath, Unique(".png"));
        File.WriteAllBytes(local, Png);
        var sprite = await HttpHelper.GetSpriteFromStreamingAsset(local);
        Assert.Equal((3f, 2f), (sprite.rect.width, sprite.rect.height));
        // A path that doesn't exist gives null.
        Assert.Null(await HttpHelper.GetSpriteFromStreamingAsset(local + ".gone"));
    }

    [Fact]
    public async Task AudioIsSavedAndThenReadFromDisk()
    {
        var path = Unique("song.mp3");
        var url = server.Url + path;
        server.Routes[path] = (200, new byte[] { 1, 2, 3, 4 });
        // Only a non-null result is checked, so four arbitrary bytes are enough.
        Assert.NotNull(await HttpHelper.DownLoadAudio(url));
        var file = LocalFilePath.AssetsFolder + LocalFilePath.AudioFolder + Md5(url);
        await Wait.Until(() => File.Exists(file) && new FileInfo(file).Length == 4);
        Assert.NotNull(await HttpHelper.DownLoadAudio(url));
        // The second load reads the saved file, so the server sees one request.
        Assert.Single(server.Seen(path));
    }

    [Fact]
    public async Task DownloadResumesFromWhatIsOnDisk()
    {
        var body = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
        var path = Unique("file.bin");
        server.Routes[path] = (200, body);
        var file = Path.Combine(Application.dataPath, path);
        // The first 1200 bytes are already on disk, so the download must ask only for the rest,
        // using a Range header.
        File.WriteAllBytes(file, body[..1200]);
        await HttpHelper.DownLoad(server.Url + path, file);
        Assert.Equal(body, File.ReadAllBytes(file));
        // Only GET requests are counted, so any other request to the path doesn't affect this
        // check.
        Assert.Equal("bytes=1200-", server.Seen(path).Single(r => r.Method == "GET").Headers["Range"]);
        await HttpHelper.DownLoad(server.Url + path, file);
        // With the file complete, a second call sends no further GET.
        Assert.Single(server.Seen(path), r => r.Method == "GET");

        // Not awaited; the test waits for the file instead.
        HttpHelper.DownLoadVideo(server.Url + path);
        // The video file is named after the route path, not its MD5.
        var video = LocalFilePath.AssetsFolder + LocalFilePath.VideoFolder + path;
        await Wait.Until(() => File.Exists(video) && new FileInfo(video).Length == body.Length);
        Assert.Equal(body, File.ReadAllBytes(video));
    }

    [Fact]
    public async Task ModelsAreLoadedOnceAndCopiedForEachCaller()
    {
        // A ModelLoader exists before any GetModel call.
        new GameObject("loader").AddComponent<ModelLoader>();
        var path = Unique("model.gltf");
        // A minimal glTF with a root node whose child is translated by (1,2,3), so the child's
        // world y is 2.
        server.Routes[path] = (200, Utf8("{\"asset\":{\"version\":\"2.0\"},\"scene\":0,\"scenes\":[{\"nodes\":[0]}],"
            + "\"nodes\":[{\"name\":\"root\",\"children\":[1]},{\"name\":\"child\",\"translation\":[1,2,3]}]}"));
        var first = await HttpHelper.GetModel(server.Url + path);
        var second = await HttpHelper.GetModel(server.Url + path);
        // Each call gets its own copy, while the file is downloaded only once.
        Assert.NotSame(first, second);
        Assert.Equal(2, first.transform.Find("root/child").position.y);
        Assert.NotNull(second.transform.Find("root/child"));
        // The downloaded model is saved under streamingAssetsPath by its route name.
        Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, path)));
        Assert.Single(server.Seen(path), r => r.Method == "GET");
        // A missing or unparsable model still gives an object, just one with no children.
        Assert.Equal(0, (await HttpHelper.GetModel(server.Url + Unique("missing.gltf"))).transform.childCount);
        var broken = Unique("broken.gltf");
        server.Routes[broken] = (200, Utf8("no model"));
        Assert.Equal(0, (await HttpHelper.GetModel(server.Url + broken)).transform.childCount);
    }
}
