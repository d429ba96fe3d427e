/*
 * Shows one gift of the super gift bag: InitItem fills the icon and "X" plus count text from
 * SuperGiftBagData for a 1-based id. ShowHintText restarts a floating name-and-count hint that
 * fades in and rises, then fades out after a second.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SuperGiftItem : MonoBehaviour {

	public tk2dSprite Icon;
	public tk2dTextMesh GiftText;
	public Transform HintText;

	private int ThisId;
	[HideInInspector]
	public Color tempColor = new Color(1, 1, 0, 0);

	public void InitItem (int itemId) {
		ThisId = itemId;
		SetGiftIcon();
		SetGiftText();
	}

	public void ShowHintText(int itemId) {
		// The coroutine is started by name, so it can only be stopped by that same name;
		// restarting cancels the running hint.
		StopCoroutine("ShowHintTextEffect");
		ThisId = itemId;
		string name = SuperGiftBagData.Instance.GetGiftName(ThisId);
		string count = SuperGiftBagData.Instance.GetGiftCount(ThisId).ToString();
		HintText.GetComponent<TextMesh>().text = name + "X" + count;
		StartCoroutine("ShowHintTextEffect");
	}

	private void SetGiftIcon() {
		Icon.SetSprite(SuperGiftBagData.Instance.GetGiftIcon(ThisId));
	}

	private void SetGiftText() {
		GiftText.text = "X" + SuperGiftBagData.Instance.GetGiftCount(ThisId).ToString();
	}

	IEnumerator ShowHintTextEffect() {
		// Kills leftover tweens so a restarted hint doesn't keep fading or moving from the
		// previous run.
		HOTween.Kill(HintText);
		HOTween.Kill(this);
		HintText.localPosition = Vector3.zero;
		HintText.GetComponent<TextMesh>().color = tempColor;
		HOTween.To(this, 0.2f, new TweenParms().Prop("tempColor", new Color(1, 1, 0, 1)).OnUpdate(UpdateColor));
		HOTween.To(HintText, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 43, 0)));
		yield return new WaitForSeconds(1f);
		HOTween.To(this, 1f, new TweenParms().Prop("tempColor", new Color(1,1,0,0)).Ease(EaseType.EaseOutBack).OnUpdate(UpdateColor));
	}

	/// <summary>
	/// Tweening the tempColor field doesn't touch the mesh, so each tween update copies it to the
	/// TextMesh.
	/// </summary>
	void UpdateColor() {
		HintText.GetComponent<TextMesh>().color = tempColor;
	}
}
