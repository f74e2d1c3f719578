using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

/// <summary>
/// A small HTTP server on 127.0.0.1 that stands in for the servers the game's fixed hosts name
/// (pointed at by WWW_HOST_OVERRIDE): each path answers its bytes, any other an empty 200.
/// </summary>
public sealed class LocalServer : IDisposable
{
    public readonly string Address;
    public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
    private readonly HttpListener _listener = new HttpListener();

    public LocalServer()
    {
        Address = "http://127.0.0.1:" + new Random().Next(20000, 40000);
        _listener.Prefixes.Add(Address + "/");
        _listener.Start();
        Task.Run(Serve);
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            byte[] body;
            if (!Files.TryGetValue(context.Request.Url.AbsolutePath, out body))
            {
                body = new byte[0];
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        _listener.Close();
    }
}
