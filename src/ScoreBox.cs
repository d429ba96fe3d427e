using UnityEngine;

/// <summary>
/// The run's results.
/// </summary>
public class ScoreBox : MonoBehaviour
{
    public static ScoreBox Instance;

    /// <summary>
    /// Set once the score gift box is gone; the buttons wait for it.
    /// </summary>
    [HideInInspector]
    public bool payBoxHide;

    /// <summary>
    /// Set once the stars' awards are shown.
    /// </summary>
    [HideInInspector]
    public bool isGetAward;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetButtonDisable()
    {
    }
}
