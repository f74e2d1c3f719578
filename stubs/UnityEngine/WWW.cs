// Stand-in for UnityEngine.WWW: a real HTTP GET (HttpClient), made when the object is made; it has
// ended (isDone) before the constructor returns, so a download takes no game time and runs repeat
// exactly. error is null on success and the failure's message otherwise (no retries, no cache). A
// coroutine that yields it resumes in the next frame. For a test or a run, the environment variable WWW_HOST_OVERRIDE ("from=to[;from2=to2]")
// rewrites the scheme, host and port at the start of a URL, e.g.
// "http://promo.example.com=http://127.0.0.1:8085".
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable, IAsyncYield
    {
        private const string HostOverrideVariable = "WWW_HOST_OVERRIDE";

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly string _url;
        private byte[] _bytes = new byte[0];
        private string _error;
        private bool _isDone;

        /// <summary>Downloads the URL.</summary>
        public WWW(string url)
        {
            _url = RewriteHost(url);
            Task.Run(Download).Wait();
        }

        /// <summary>Whether the download has ended, with success or error.</summary>
        public bool isDone
        {
            get { return _isDone; }
        }

        /// <summary>Null until done and on success; the reason when the download failed.</summary>
        public string error
        {
            get { return _isDone ? _error : null; }
        }

        /// <summary>The downloaded bytes as text; empty until done or when it failed.</summary>
        public string text
        {
            get { return _isDone ? TextAsset.DecodeText(_bytes) : string.Empty; }
        }

        /// <summary>
        /// A new texture of the downloaded PNG or JPEG image's size; null until done. When the bytes
        /// are no such image (or the download failed) it is Unity's 8x8 question-mark placeholder.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (!_isDone)
                {
                    return null;
                }
                return Texture2D.FromImageBytes(_bytes) ?? new Texture2D(8, 8);
            }
        }

        /// <summary>Nothing to stop: the download has ended.</summary>
        public void Dispose()
        {
        }

        bool IAsyncYield.IsDone
        {
            get { return _isDone; }
        }

        private async Task Download()
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(_url))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        _bytes = await response.Content.ReadAsByteArrayAsync();
                    }
                    else
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            _isDone = true;
        }

        /// <summary>Rewrites the start of the URL by the first WWW_HOST_OVERRIDE pair that matches it.</summary>
        private static string RewriteHost(string url)
        {
            string overrides = Environment.GetEnvironmentVariable(HostOverrideVariable);
            if (string.IsNullOrEmpty(overrides) || url == null)
            {
                return url;
            }
            foreach (string pair in overrides.Split(';'))
            {
                int separator = pair.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }
                string from = pair.Substring(0, separator).Trim().TrimEnd('/');
                string to = pair.Substring(separator + 1).Trim().TrimEnd('/');
                if (url.StartsWith(from, StringComparison.OrdinalIgnoreCase)
                    && (url.Length == from.Length || "/?#".IndexOf(url[from.Length]) >= 0))
                {
                    return to + url.Substring(from.Length);
                }
            }
            return url;
        }
    }
}
