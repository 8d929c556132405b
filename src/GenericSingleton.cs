using UnityEngine;

/// <summary>
/// Base of the scene managers. Instance is the live object of the loaded scene; it is looked up
/// again once the cached one is destroyed by a scene change. Other objects of the same type are
/// left as they are, so one SpawnHandler can stand on every checkpoint.
/// </summary>
public class GenericSingleton<T> : MonoBehaviour where T : Component
{
    #region PRIVATE_VARIABLES

    static T instance;

    #endregion

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
