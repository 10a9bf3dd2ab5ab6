// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): scenes by name, loaded on a later frame.
// A scene named N is the placeholder file N.unity in a loaded asset bundle or, for the scenes built into the player
// ("Login", "CreatRole"), in <bin>/Scenes (its root objects are built into the scene); any other name loads empty.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        internal string name;
        internal bool isLoaded;
    }

    public struct Scene
    {
        internal readonly SceneData m_data;

        internal Scene(SceneData data)
        {
            m_data = data;
        }

        public string name { get { return m_data == null ? null : m_data.name; } }

        public bool isLoaded { get { return m_data != null && m_data.isLoaded; } }

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.RootsOf(m_data).ToArray();
        }
    }

    public class SceneManager
    {
        // The scene the player started in (the host's objects live there until a single-mode load replaces it).
        static SceneData s_active = new SceneData { name = "Main", isLoaded = true };
        // Loaded scenes and scenes being loaded, in load order.
        static readonly List<SceneData> s_scenes = new List<SceneData> { s_active };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            ClaimRoots();
            SceneData scene = new SceneData { name = sceneName };
            s_scenes.Add(scene);
            // Read now: the bundle that holds the scene must be loaded at the call, as in Unity.
            string file;
            string text = AssetBundle.FindSceneText(sceneName, out file);
            return new AsyncOperation(() => FinishLoad(scene, mode, text, file));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            ClaimRoots();
            SceneData scene = s_scenes.Find(s => s.isLoaded && s.name == sceneName);
            if (scene == null)
            {
                Debug.LogWarning("UnloadSceneAsync: scene '" + sceneName + "' is not loaded");
                return null;
            }
            if (s_scenes.FindAll(s => s.isLoaded).Count == 1)
            {
                Debug.LogWarning("Unloading the last loaded scene '" + sceneName + "' is not supported; load another scene in Single mode instead");
                return null;
            }
            return new AsyncOperation(() => Unload(scene));
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(s_scenes.Find(s => s.name == name));
        }

        static void FinishLoad(SceneData scene, LoadSceneMode mode, string text, string file)
        {
            ClaimRoots();
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_scenes.ToArray())
                    if (old != scene && old.isLoaded) Unload(old);
                s_active = scene;
                Time.levelLoadTime = Time.time;
            }
            scene.isLoaded = true;
            if (text == null) return;
            foreach (GameObject root in Placeholder.LoadScene(text, file))
            {
                root.m_scene = scene;
                // Leaving the inactive holder brings the object into the scene: Awake and OnEnable run now.
                root.transform.SetParent(null, false);
            }
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject root in RootsOf(scene)) Object.Destroy(root);
            scene.isLoaded = false;
            s_scenes.Remove(scene);
            if (s_active == scene)
            {
                SceneData next = s_scenes.Find(s => s.isLoaded);
                if (next != null) s_active = next;
            }
        }

        // Root objects that no scene has claimed yet were made while the active scene was active.
        static void ClaimRoots()
        {
            foreach (GameObject go in PlayerLoop.RootGameObjects())
                if (go.m_scene == null && !go.m_dontDestroyOnLoad) go.m_scene = s_active;
        }

        internal static List<GameObject> RootsOf(SceneData scene)
        {
            List<GameObject> roots = new List<GameObject>();
            if (scene == null || !scene.isLoaded) return roots;
            ClaimRoots();
            foreach (GameObject go in PlayerLoop.RootGameObjects())
                if (go.m_scene == scene && !go.m_dontDestroyOnLoad) roots.Add(go);
            return roots;
        }
    }
}
