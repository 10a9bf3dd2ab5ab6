/*
 * Base of the game's managers: one MonoBehaviour per manager type, reachable from anywhere through
 * Kernel<T>.Instance(). A manager registers itself with AssignInstance (most do it first thing in
 * Awake); KernelManager.AddKernel registers the ones that don't. Instance() returns null until
 * then.
 */
using UnityEngine;

public abstract class Kernel<T> : MonoBehaviour where T : Kernel<T>
{
    private static T s_instance;

    public static T Instance()
    {
        return s_instance;
    }

    public void AssignInstance()
    {
        s_instance = (T)this;
    }
}
