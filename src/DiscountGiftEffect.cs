/*
 * Plays a short reward effect for a discount gift. ShowDiscountGiftEffect stores the gift id and
 * mode, activates the object, shows the black background, lays out the reward items and starts the
 * particle system. A coroutine ends the effect 1.5 seconds later. It restores back-key handling,
 * the pay box flag and the music, then handles the background by mode, stops the particles and
 * calls Hide, which refreshes the three item counters shown on the player UI.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class DiscountGiftEffect : MonoBehaviour {
    public ParticleSystem DiscountGiftPS;
    private int giftId;
    private bool IsGuanqiaLibao = false;
    private float playTime = 0.4f;
    /// <summary>
    /// Five item slots: three on an upper row at y=40 and two on a lower row at y=-45. The
    /// three-item layout uses only the x values of the first three.
    /// </summary>
    private Vector3[] ItemPosArr = new Vector3[] { 
        new Vector3(-118,40,0),new Vector3(-13,40,0),new Vector3(92,40,0),new Vector3(-68,-45,0),new Vector3(42,-45,0)
    };
	public void ShowDiscountGiftEffect(int giftId,bool IsGuanqiaLibao)
    {
        this.giftId = giftId;
        this.IsGuanqiaLibao = IsGuanqiaLibao;
		this.gameObject.SetActive (true);
        
        // The background is shown before the items are laid out, so it dims the scene behind them.
        BlackBGGameScene.Instance.ShowBlackBG(40, playTime, 0.5f, EventLayer.UI);
        ShowItem();
        DiscountGiftPS.Play();
        // If this object is deactivated before the 1.5 seconds pass, Unity stops the coroutine and
        // the cleanup below never runs.
        StartCoroutine("HideDiscountGiftPS");
	}
    IEnumerator HideDiscountGiftPS()
    {
        yield return new WaitForSeconds(1.5f);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        ScoreBox.Instance.payBoxHide = true;
        AudioManger.Instance.UnPauseMusic();
        // With IsGuanqiaLibao the game resumes and the background is removed. Otherwise the
        // background is shown again, with 30 as its first argument instead of 40.
        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
            BlackBGGameScene.Instance.HideBlackBG(playTime);
        }
        else {
            BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
        }
        DiscountGiftPS.Stop();
        Hide();
    }
    void ShowItem()
    {
        string itemStr = GamePayGiftData.Instance.GetGiftStr(giftId);
        // The item count is the number of '|'-separated entries, so "a|b|c" gives 3. Any count
        // other than 1, 3 or 5 matches no case, and the items keep their previous state.
        int giftCount = itemStr.Split('|').Length;
        switch (giftCount)
        {
            case 1:
                transform.FindChild("Item1").gameObject.SetActive(true);
			        // A single item sits at x=-13, the same x as the middle upper slot, but at
			        // y=0.
			        transform.FindChild("Item1").localPosition =new Vector3(-13,0,0);
                for (int i = 2; i <= 5; i++)
                {
                    transform.FindChild("Item"+i).gameObject.SetActive(false);
                }
                break;
            case 3:
                for (int i = 1; i <= 3; i++)
                {
                    transform.FindChild("Item" + i).gameObject.SetActive(true);
                    // The three items use x = -118, -13 and 92 on y=0.
                    transform.FindChild("Item" + i).localPosition = new Vector3(ItemPosArr[i-1].x,0,0);
                    // HOTween.From plays from the given value to the current one. Each item starts
                    // at (-13,0,0) and slides out to its own slot over 0.5 seconds.
                    HOTween.From(transform.FindChild("Item" + i), 0.5f, new TweenParms().Prop("localPosition", new Vector3(-13, 0, 0)));
                }
                for (int i = 4; i <= 5; i++)
                {
                    transform.FindChild("Item" + i).gameObject.SetActive(false);
                }
                break;
            case 5:
                for (int i = 1; i <= 5; i++)
                {
                    transform.FindChild("Item" + i).gameObject.SetActive(true);
			        transform.FindChild("Item"+i).localPosition =ItemPosArr[i-1];
                    // The five items fan out from (-13,40,0), the middle upper slot, to their
                    // positions in ItemPosArr.
                    HOTween.From(transform.FindChild("Item" + i), 0.5f, new TweenParms().Prop("localPosition", new Vector3(-13, 40, 0)));
                }
                break;
        }
    }
    void Hide()
    {
        gameObject.SetActive(false);

        // Each counter is read again from PlayerData after the effect closes.
        PlayerUI.Instance.MagnetItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet));
        PlayerUI.Instance.ShieldItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        PlayerUI.Instance.MustKillItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill));
    }
}
