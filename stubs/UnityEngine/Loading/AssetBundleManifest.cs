// Stand-in for Unity's UnityEngine.AssetBundleManifest: the list of bundles and their dependencies, read from the manifest bundle's text ("bundle: dep1, dep2" per line).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        // Bundle name -> direct dependencies, in the file's order.
        readonly Dictionary<string, string[]> m_dependencies = new Dictionary<string, string[]>();
        readonly List<string> m_bundles = new List<string>();

        internal AssetBundleManifest(string text)
        {
            name = "AssetBundleManifest";
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string bundle = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                List<string> deps = new List<string>();
                if (colon >= 0)
                    foreach (string d in line.Substring(colon + 1).Split(','))
                        if (d.Trim().Length > 0) deps.Add(d.Trim());
                if (m_dependencies.ContainsKey(bundle))
                {
                    Debug.LogError("AssetBundleManifest: bundle '" + bundle + "' is listed twice");
                    continue;
                }
                m_bundles.Add(bundle);
                m_dependencies[bundle] = deps.ToArray();
            }
        }

        public string[] GetAllAssetBundles()
        {
            return m_bundles.ToArray();
        }

        // Bundles named "name.variant".
        public string[] GetAllAssetBundlesWithVariant()
        {
            return m_bundles.FindAll(b => b.Contains(".")).ToArray();
        }

        // Only a key for Unity's download cache, which this stand-in doesn't keep.
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return new Hash128();
        }

        // Every bundle the named one needs, directly or through others.
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Collect(assetBundleName, all);
            all.Remove(assetBundleName);
            return all.ToArray();
        }

        void Collect(string bundle, List<string> into)
        {
            string[] deps;
            if (!m_dependencies.TryGetValue(bundle, out deps)) return;
            foreach (string d in deps)
            {
                if (into.Contains(d)) continue;
                into.Add(d);
                Collect(d, into);
            }
        }
    }
}
