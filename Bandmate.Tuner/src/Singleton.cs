/*
 * Gives each subclass T a single instance, found lazily. The first read of mInstance searches the
 * scene for T and adopts it if exactly one exists. Otherwise it creates a new GameObject holding T
 * and keeps it across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{

    private static T _mInstance;

    protected static Singleton<T> mInstance
    {
        set { _mInstance = value as T; }
        get
        {
            if (!_mInstance)
            {
                T[] managers = FindObjectsOfType(typeof(T)) as T[];
                // When more than one T is found, every one is destroyed and a fresh instance is
                // created below, so none of the existing components is kept.
                if (managers.Length != 0)
                {
                    if (managers.Length == 1)
                    {
                        _mInstance = managers[0];
                        _mInstance.gameObject.name = typeof(T).Name;
                        return _mInstance;
                    }
                    Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
                    foreach (T manager in managers)
                    {
                        Destroy(manager.gameObject);
                    }
                }
                GameObject gameObj = new GameObject(typeof(T).Name, typeof(T));
                _mInstance = gameObj.GetComponent<T>();
                DontDestroyOnLoad(gameObj);
            }
            return _mInstance;
        }
    }
}
