/*
 * Runs an in-process HTTP server whose answers tests set through Routes, and records every request
 * it gets. The single Instance's constructor picks a port, starts listening, points API.BASE_URL
 * here and starts the Serve loop in the background. Tests then read Seen to check what was sent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CR;

/// <summary>
/// A small HTTP server on 127.0.0.1 at a free port, with API.BASE_URL pointed at it. Each path answers a
/// fixed status and body; HEAD and "Range: bytes=N-" are honoured, and every request is kept.
/// </summary>
sealed class TestServer
{
    public static readonly TestServer Instance = new TestServer();

    private readonly HttpListener listener = new HttpListener();
    private readonly ConcurrentQueue<Request> requests = new ConcurrentQueue<Request>();

    public readonly ConcurrentDictionary<string, (int Status, byte[] Body)> Routes = new ConcurrentDictionary<string, (int, byte[])>();

    public string Url { get; }

    public record Request(string Method, string Path, NameValueCollection Headers, string Body);

    private TestServer()
    {
        // Binding to port 0 lets the OS choose a free port, which is read back before the probe is
        // released.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        API.BASE_URL = Url;
        Task.Run(Serve);
    }

    /// <summary>
    /// Paths are compared without their leading slash, as Serve stores them.
    /// </summary>
    public List<Request> Seen(string path) => requests.Where(r => r.Path == path).ToList();

    private async Task Serve()
    {
        while (true)
        {
            var context = await listener.GetContextAsync();
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimStart('/');
            // Each request is logged before routing, so requests that get a 404 are kept too.
            requests.Enqueue(new Request(request.HttpMethod, path, request.Headers, new StreamReader(request.InputStream).ReadToEnd()));
            var (status, body) = Routes.TryGetValue(path, out var route) ? route : (404, Array.Empty<byte>());
            if (status == 200 && request.Headers["Range"] is string range)
            {
                // For "bytes=100-", the slice [6..^1] leaves "100", so the body is sent from byte
                // 100 onward.
                body = body[int.Parse(range[6..^1])..];
                status = 206;
            }
            context.Response.StatusCode = status;
            // The length is set even for HEAD, so the size is reported without a body.
            context.Response.ContentLength64 = body.Length;
            if (request.HttpMethod != "HEAD") await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }
}
