using UnityEngine;

/// <summary>
/// The page dots under the hero carousel.
/// </summary>
public class PagePoint : MonoBehaviour
{
    public void Init(int count, int index, bool isFirstInit)
    {
    }

    public void PrePage()
    {
    }

    public void NextPage()
    {
    }
}
