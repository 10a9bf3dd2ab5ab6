// Part of the Unity stand-in (WWW, UnityWebRequest): one download on a background task, an http(s) URL through HttpClient or a plain file path from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebFetch : AsyncOperation
    {
        static readonly HttpClient s_client = new HttpClient();

        readonly Task m_task;

        // Results, read once the operation is done.
        internal byte[] bytes = new byte[0];
        internal string error;
        internal long responseCode;
        internal bool networkError;
        internal bool httpError;
        // The local path behind a file URL, and whether it names a folder (an asset bundle).
        internal string localPath;
        internal bool isDirectory;

        internal WebFetch(string url)
        {
            if (IsHttp(url)) m_task = Task.Run(() => Download(url));
            else
            {
                localPath = ToLocalPath(url);
                m_task = Task.Run(() => ReadFile());
            }
            Begin(null);
        }

        internal override bool IsWorkFinished() { return m_task.IsCompleted; }

        internal static bool IsHttp(string url)
        {
            return url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        internal static string ToLocalPath(string url)
        {
            if (url == null) return string.Empty;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring("file://".Length);
                // file:///C:/x keeps the drive letter without the leading slash.
                if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
                return Uri.UnescapeDataString(path);
            }
            return url;
        }

        async Task Download(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(url).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        httpError = true;
                        error = responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                networkError = true;
                // The error text comes from the .NET exception here, so it does not read like
                // Unity's own messages.
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        void ReadFile()
        {
            try
            {
                if (Directory.Exists(localPath))
                {
                    isDirectory = true;
                    responseCode = 200;
                    return;
                }
                bytes = File.ReadAllBytes(localPath);
                responseCode = 200;
            }
            catch (Exception e)
            {
                networkError = true;
                error = "Couldn't open file " + localPath + ": " + e.Message;
            }
        }
    }
}
