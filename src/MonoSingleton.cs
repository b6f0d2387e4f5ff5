using UnityEngine;

/// <summary>
/// The live instance, else the one in the scene, else a new object named after T. A scene load
/// destroys it, and the next GetInstance finds or makes a new one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T GetInstance()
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
