// Stand-in for 2D Toolkit (tk2d): the cameras and UI widgets hold their settings; nothing is drawn.
using UnityEngine;

/// <summary>The 2D camera; its resolution override says how the screen is fitted.</summary>
public class tk2dCamera : MonoBehaviour
{
    /// <summary>The override in use for the current screen size.</summary>
    public tk2dCameraResolutionOverride CurrentResolutionOverride { get; } = new tk2dCameraResolutionOverride();
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode
    {
        StretchToFit,
        FitVisible,
    }

    public AutoScaleMode autoScaleMode = AutoScaleMode.FitVisible;
}

/// <summary>The UI camera: touches reach only the objects on the layers of its raycast mask.</summary>
public class tk2dUICamera : MonoBehaviour
{
    /// <summary>The layers that receive touches.</summary>
    public LayerMask FilteredMask { get; private set; } = -1;

    public void AssignRaycastLayerMask(LayerMask mask)
    {
        FilteredMask = mask;
    }
}

/// <summary>A text field the player types into.</summary>
public class tk2dUITextInput : MonoBehaviour
{
    public string Text { get; set; } = "";
}

/// <summary>
/// A scrolled list: the lengths of the visible part and of the content, and Value, the scroll
/// position from 0 (start) to 1 (end).
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
    private float scrollValue;

    public float VisibleAreaLength { get; set; }

    public float ContentLength { get; set; }

    public float Value { get { return scrollValue; } set { scrollValue = Mathf.Clamp01(value); } }
}
