/*
 * Creates the game's managers in the order Main asks for them. Each one gets its own GameObject,
 * named after the manager, kept across scene loads (the login, role and map scenes replace the
 * scene), and is registered as Kernel<T>.Instance() even if its Awake does not do so.
 */
using UnityEngine;

public class KernelManager
{
    public T AddKernel<T>() where T : Kernel<T>
    {
        GameObject go = new GameObject(typeof(T).Name);
        Object.DontDestroyOnLoad(go);

        T kernel = go.AddComponent<T>();
        kernel.AssignInstance();
        return kernel;
    }
}
