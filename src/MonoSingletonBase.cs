using UnityEngine;

/// <summary>
/// Base of the scene managers. Instance is the scene's T, or a new one on its own object when the
/// scene has none (AnimationManager reads GameData in the menu scene too). It is found again once
/// the cached one is destroyed. Init is called by the scene's manager, not here, so that it runs
/// once per scene.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public virtual void Init()
    {
    }
}
