// Stand-in for Unity's UnityEngine.AssetBundle: a folder of asset files (N.bytes/.txt/.json/.xml a TextAsset, N.prefab a placeholder prefab, N.unity a placeholder scene, anything else a blank asset), or the manifest bundle, a text file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        // Bundles loaded and not unloaded: the scenes they hold can be loaded by name.
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();

        readonly string m_path;
        readonly bool m_isFolder;
        // Assets already loaded, by name (blank assets by name and type).
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

        AssetBundle(string path, bool isFolder)
        {
            m_path = path;
            m_isFolder = isFolder;
            name = Path.GetFileName(path.TrimEnd('/', '\\'));
        }

        internal static AssetBundle Open(string path, bool isFolder)
        {
            AssetBundle bundle = new AssetBundle(path, isFolder);
            s_loaded.Add(bundle);
            return bundle;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(LoadAssetNow(name, type));
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(this);
            if (unloadAllLoadedObjects)
                foreach (Object asset in m_assets.Values)
                    if (asset is GameObject) DestroyImmediate(asset);
            m_assets.Clear();
        }

        // The placeholder text of a scene named sceneName in a loaded bundle or among the build scenes, or null.
        internal static string FindSceneText(string sceneName, out string file)
        {
            file = null;
            foreach (AssetBundle bundle in s_loaded)
            {
                if (!bundle.m_isFolder) continue;
                string path = Path.Combine(bundle.m_path, sceneName + ".unity");
                if (File.Exists(path))
                {
                    file = path;
                    return File.ReadAllText(path);
                }
            }
            // Not in a bundle: one of the scenes built into the player, <bin>/Scenes/N.unity where it has a placeholder.
            string built = Path.Combine(AppContext.BaseDirectory, "Scenes", sceneName + ".unity");
            if (!File.Exists(built)) return null;
            file = built;
            return File.ReadAllText(built);
        }

        Object LoadAssetNow(string assetName, Type type)
        {
            if (type == null) type = typeof(Object);
            Object asset;
            if (!m_isFolder)
            {
                // The manifest bundle holds one asset.
                if (assetName != "AssetBundleManifest") return null;
                if (!m_assets.TryGetValue(assetName, out asset))
                {
                    asset = new AssetBundleManifest(TextAsset.Decode(File.ReadAllBytes(m_path)));
                    m_assets[assetName] = asset;
                }
                return type.IsInstanceOfType(asset) ? asset : null;
            }

            string file = FindFile(assetName);
            if (file == null)
            {
                Debug.LogWarning("AssetBundle '" + name + "' has no asset named '" + assetName + "'");
                return null;
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (Path.GetFileName(file) == assetName) ext = string.Empty;
            if (ext == ".unity") return null; // a scene is loaded through SceneManager, not as an asset
            bool blank = ext != ".bytes" && ext != ".txt" && ext != ".json" && ext != ".xml" && ext != ".prefab";
            string key = blank ? assetName + "|" + type.FullName : assetName;
            if (!m_assets.TryGetValue(key, out asset))
            {
                if (ext == ".prefab") asset = Placeholder.LoadPrefab(assetName, File.ReadAllText(file), file);
                else if (!blank) asset = new TextAsset(assetName, File.ReadAllBytes(file));
                else asset = BlankAsset(assetName, type, ext);
                m_assets[key] = asset;
            }
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        // The file N or N.<ext> in the bundle folder.
        string FindFile(string assetName)
        {
            string exact = Path.Combine(m_path, assetName);
            if (File.Exists(exact)) return exact;
            string dir = Path.GetDirectoryName(exact);
            if (!Directory.Exists(dir)) return null;
            string baseName = Path.GetFileName(assetName);
            foreach (string f in Directory.GetFiles(dir, baseName + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == baseName) return f;
            return null;
        }

        // An empty object of the requested type with the asset's name (sprites, clips, materials, ...).
        static Object BlankAsset(string assetName, Type type, string ext)
        {
            if (type == typeof(GameObject)) return Placeholder.LoadPrefab(assetName, string.Empty, assetName);
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Object))
                type = ext == ".ogg" || ext == ".wav" || ext == ".mp3" ? typeof(AudioClip) : typeof(Object);
            if (typeof(Component).IsAssignableFrom(type)) return null;
            Object asset;
            try
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                Debug.LogError("AssetBundle: can't make a blank " + type.Name + " for '" + assetName + "'");
                return null;
            }
            asset.name = assetName;
            return asset;
        }
    }
}
