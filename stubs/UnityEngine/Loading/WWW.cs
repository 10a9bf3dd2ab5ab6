// Stand-in for Unity's UnityEngine.WWW: fetches a URL (HttpClient) or reads a plain file path; a folder path is an asset bundle.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebFetch m_fetch;
        AssetBundle m_assetBundle;

        public WWW(string url)
        {
            m_fetch = new WebFetch(url);
        }

        // The hash and crc only key Unity's download cache; bundles here are always read afresh.
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
        {
            return new WWW(url);
        }

        public bool isDone { get { return m_fetch.isDone; } }

        public override bool keepWaiting { get { return !isDone; } }

        public string error { get { return isDone ? m_fetch.error : null; } }

        public byte[] bytes { get { return isDone ? m_fetch.bytes : new byte[0]; } }

        public string text { get { return isDone ? TextAsset.Decode(m_fetch.bytes) : string.Empty; } }

        // A folder is a bundle of asset files; a file is the manifest bundle (see AssetBundle).
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || m_fetch.error != null || m_fetch.localPath == null) return null;
                if (m_assetBundle == null) m_assetBundle = AssetBundle.Open(m_fetch.localPath, m_fetch.isDirectory);
                return m_assetBundle;
            }
        }

        public void Dispose() { }
    }
}
