using UnityEngine;

/// <summary>
/// Base of the menu boxes that UIController shows and hides by UIBoxType.
/// </summary>
public class UIBoxBase : MonoBehaviour
{
    /// <summary>
    /// The box to go back to when this one closes.
    /// </summary>
    [HideInInspector]
    public UIBoxType preBoxType;

    public virtual void Init()
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

    /// <summary>
    /// The phone's back key; closes the box unless the box says otherwise.
    /// </summary>
    public virtual void BackOnClick()
    {
        Hide();
    }
}
