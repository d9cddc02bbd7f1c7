using UnityEngine;

/// <summary>
/// Base of the managers: Instance is the live T of the scene, made on a new GameObject when there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            T lInstance = FindObjectOfType<T>();
            if (lInstance == null)
            {
                lInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return lInstance;
        }
    }
}
