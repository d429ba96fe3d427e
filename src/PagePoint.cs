using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The page dots under the hero carousel: one dot per hero, the dot of the hero shown lit.
/// </summary>
public class PagePoint : MonoBehaviour
{
    public List<tk2dSprite> pointList;

    private int pageCount;
    private int curPage;

    /// <summary>
    /// The first Init lays out one dot per page, centred 30 apart, and hides the spare ones; every
    /// Init lights the dot of the page index.
    /// </summary>
    public void Init(int count, int index, bool isFirstInit)
    {
        pageCount = count;
        if (isFirstInit)
        {
            for (int i = 0; i < pointList.Count; i++)
            {
                pointList[i].gameObject.SetActive(i < count);
                pointList[i].transform.localPosition = new Vector3((i - (count - 1) / 2f) * 30, 0, 0);
            }
        }
        SetCurPage(index);
    }

    public void PrePage()
    {
        SetCurPage((curPage + pageCount - 1) % pageCount);
    }

    public void NextPage()
    {
        SetCurPage((curPage + 1) % pageCount);
    }

    private void SetCurPage(int index)
    {
        curPage = index;
        for (int i = 0; i < pageCount; i++)
        {
            pointList[i].SetSprite(i == curPage ? "page_point_on" : "page_point_off");
        }
    }
}
