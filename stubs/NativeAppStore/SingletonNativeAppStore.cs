// Stand-in for the native app store plug-in's singleton base (no package serves the plug-in):
// Instance finds the handler in the scene, or makes it on a new object, as the plug-in does.
using UnityEngine;

public class SingletonNativeAppStore<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
