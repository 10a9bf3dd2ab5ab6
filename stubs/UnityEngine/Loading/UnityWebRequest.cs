// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: a GET through HttpClient (or a plain file read) on a background task.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string m_url;
        /// <summary>
        /// Created with the request here; Unity's UnityWebRequest(url) constructor attaches no
        /// download handler.
        /// </summary>
        readonly DownloadHandler m_downloadHandler = new DownloadHandler();
        WebFetch m_fetch;

        public UnityWebRequest(string url)
        {
            m_url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }

        public DownloadHandler downloadHandler { get { return m_downloadHandler; } }

        // Starts the request; isDone turns true on a later frame once the answer is in.
        public AsyncOperation Send()
        {
            if (m_fetch != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_fetch = new WebFetch(m_url);
            m_downloadHandler.m_fetch = m_fetch;
            return m_fetch;
        }

        public bool isDone { get { return m_fetch != null && m_fetch.isDone; } }

        public bool isNetworkError { get { return isDone && m_fetch.networkError; } }

        public bool isHttpError { get { return isDone && m_fetch.httpError; } }

        public string error { get { return isDone ? m_fetch.error : null; } }

        /// <summary>
        /// Empty here; Unity's Dispose also aborts and releases the request.
        /// </summary>
        public void Dispose() { }
    }

    public class DownloadHandler : IDisposable
    {
        internal WebFetch m_fetch;

        public string text { get { return m_fetch != null && m_fetch.isDone ? TextAsset.Decode(m_fetch.bytes) : null; } }

        public void Dispose() { }
    }
}
