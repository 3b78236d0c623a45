/*
 * Lazily provides one instance per type T. Instance finds an existing T in the scene or creates a
 * GameObject named underscore plus the type name, kept across scene loads. The static field is
 * cleared on application quit.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;
    private static readonly object systemlock = new object();

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                lock (systemlock)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject holder = new GameObject("_" + typeof(T).Name);
                        DontDestroyOnLoad(holder);
                        instance = holder.AddComponent<T>();
                    }
                    if (instance == null)
                    {
                        Debug.LogError("Failed to create instance of " + typeof(T).Name + ".");
                    }
                }
            }
            return instance;
        }
    }

    private void OnApplicationQuit()
    {
        if (instance != null)
        {
            instance = default(T);
        }
    }

    /// <summary>
    /// OnCreate runs only if an instance already existed; otherwise Instance creates one without
    /// calling it.
    /// </summary>
    public static T CreateInstance()
    {
        if (instance != null)
        {
            Instance.OnCreate();
        }
        return Instance;
    }

    protected virtual void OnCreate()
    {
    }
}
