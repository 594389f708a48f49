// Stand-in for Unity's engine (UnityEngine): downloads from file:// (read at once) and http:// (in the background) addresses.
// This machine's host setting (data/hosts) holds for them and for the process's .NET web requests (WebClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly Dictionary<string, string> s_Hosts = ReadHosts();

        sealed class Result
        {
            public byte[] bytes;
            public string error;
        }

        readonly Task<Result> m_Task;
        AssetBundle m_AssetBundle;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                m_Task = Task.FromResult(ReadFile(url.Substring("file://".Length)));
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                m_Task = Fetch(Map(url));
            else
                m_Task = Task.FromResult(new Result { error = "<url> malformed" });
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        // The results wait for the download to end.
        public string error
        {
            get { return m_Task.Result.error; }
        }

        public byte[] bytes
        {
            get { return m_Task.Result.bytes ?? new byte[0]; }
        }

        public string text
        {
            get { return TextAsset.TextOf(m_Task.Result.bytes); }
        }

        // Bundles are not shipped: a downloaded one stands as a placeholder bundle (null when the download failed).
        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && error == null)
                    m_AssetBundle = new AssetBundle(Path.GetFileNameWithoutExtension(url.Split('?')[0]));
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
        }

        // Each line of data/hosts maps a host:port that the game names to the host:port on this machine that serves it.
        static Dictionary<string, string> ReadHosts()
        {
            Dictionary<string, string> hosts = new Dictionary<string, string>();
            string file = Path.Combine(EngineHost.DataPath, "hosts");
            if (!File.Exists(file))
                return hosts;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                hosts[parts[0]] = parts[1];
                WebRequest.RegisterPrefix("http://" + parts[0] + "/", new MappedRequests());
            }
            return hosts;
        }

        static string Map(string url)
        {
            Uri uri = new Uri(url);
            string to;
            if (!s_Hosts.TryGetValue(uri.Host + ":" + uri.Port, out to))
                return url;
            return uri.Scheme + "://" + to + uri.PathAndQuery;
        }

        // Makes the web requests for a mapped host:port to the address it maps to.
        sealed class MappedRequests : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
#pragma warning disable SYSLIB0014
                return WebRequest.CreateDefault(new Uri(Map(uri.AbsoluteUri)));
#pragma warning restore SYSLIB0014
            }
        }

        static Result ReadFile(string path)
        {
            try
            {
                return new Result { bytes = File.ReadAllBytes(Path.GetFullPath(Uri.UnescapeDataString(path))) };
            }
            catch (Exception)
            {
                return new Result { error = "Couldn't open file " + path };
            }
        }

        static async Task<Result> Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.GetAsync(url).ConfigureAwait(false))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        return new Result { bytes = data, error = (int)response.StatusCode + " " + response.ReasonPhrase };
                    return new Result { bytes = data };
                }
            }
            catch (Exception e)
            {
                return new Result { error = e.InnerException != null ? e.InnerException.Message : e.Message };
            }
        }
    }
}
