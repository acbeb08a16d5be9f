using UnityEngine;

/// <summary>
/// Base of a component kept once per scene. Instance is the scene's one T, or a new one on its own
/// object when the scene has none.
/// </summary>
public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
