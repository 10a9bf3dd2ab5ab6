// Stand-in for Unity's UnityEngine.AssetBundleRequest: an asset loaded from a bundle, handed over on a later frame.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        readonly Object m_asset;

        internal AssetBundleRequest(Object asset) : base(null)
        {
            m_asset = asset;
        }

        public Object asset { get { return isDone ? m_asset : null; } }
    }
}
