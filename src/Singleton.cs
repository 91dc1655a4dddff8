/*
 * Generic base for a scene singleton: the first Awake claims the static slot, and later instances
 * destroy their own objects.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get { return instance; }
    }

    protected virtual void Awake()
    {
        if (instance != null)
        {
            // Destroy is deferred to the end of the frame, so the log below still runs for the
            // duplicate.
            Destroy(gameObject);
        }
        else
        {
            instance = (T) this;
        }

        Debug.Log("-----:" + gameObject.name);
    }

    public static bool IsInitialized
    {
        get { return instance != null; }
    }


    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
