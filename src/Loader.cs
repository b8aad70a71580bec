/*
 * Generic singleton base: Instance lazily finds the scene's object of type T, caches it, and
 * destroys the object found when it differs from the cached one.
 */
using UnityEngine;

public class Loader<T> : MonoBehaviour where T : MonoBehaviour
{
    static private T inst;

    static public T Instance
    {
        get
        {
            if (inst == null)
            {
                inst = FindObjectOfType<T>();
            }
            else if (inst != FindObjectOfType<T>())
            {
                Destroy(FindObjectOfType<T>());
            }
            return inst;
        }
    }
}
