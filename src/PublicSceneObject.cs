using UnityEngine;

/// <summary>
/// The menu scene's shared object; the back key goes to the shown box only while
/// IsReceiveAndroidBackKeyEvent is set.
/// </summary>
public class PublicSceneObject : MonoBehaviour
{
    public static bool IsReceiveAndroidBackKeyEvent = true;
}
