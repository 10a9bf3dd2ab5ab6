// Part of the Unity stand-in (SceneManagement): the scene a root object belongs to.
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        // Null until SceneManager first sees the object as a root: it then belongs to the scene active at that moment.
        internal SceneManagement.SceneData m_scene;
    }
}
