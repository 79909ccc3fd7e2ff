/*
 * Gives each manager type a static Instance. On first use it finds an active object of type T in
 * the scene and caches it, and it searches again once the cached object is destroyed. When no such
 * object exists it logs and returns null. Subclasses such as SoundMgr may set the instance field
 * themselves in Awake.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    Debug.Log("Nothing");
                    return null; //계속 null 이면 실행을 멈춘다.
                }
            }
            return instance;
        }
    }
}
