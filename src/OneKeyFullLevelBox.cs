/// <summary>
/// OneKeyFullLevelBox
/// 升级界面一键满级二次确认界面
/// </summary>
using UnityEngine;
using Holoville.HOTween;

public class OneKeyFullLevelBox : MonoBehaviour 
{
    public tk2dSprite IconSprite;

    public tk2dSprite NameSprite;

    public EasyFontTextMesh HintText;

    /// <summary>
    /// Only HideSecondSure uses this, and it sets it to 0.3 before tweening.
    /// </summary>
    private float playTime = 0.4f;

    /// <summary>
    /// HideSecondSure slides the box to the negated offset, (0, -1000, 0), before deactivating it.
    /// </summary>
    private Vector3 hidePos = new Vector3(0,1000 , 0);

    public void Init()
    {
        HintText.text = PayTipsData.Instance.GetContent(6);
    }

    public void ShowSecondSure(int modelId)
    {
        NameSprite.SetSprite(ModelData.Instance.GetNameSprite(modelId));
        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));


        // The hide tween leaves the box far below, so each time it opens it is put back at the
        // origin and grown from zero scale.
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        if (QualitySetting.IsHighQuality)
        {
            transform.localScale = Vector3.zero;
            HOTween.To(transform, 0.5f,
              new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic)
            );
        }
        else
        {
            transform.localScale = Vector3.zero;
            HOTween.To(transform, 0.3f,
              new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack)
            );
        }
    
        // Input moves to the dialog layer while the box is open; HideSecondSure returns it to the
        // UI layer.
        EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);

        BlackBGControl.Instance.ShowBlackBG(59, 0.0f, 0.5f, EventLayer.UI);
    }

    public void HideSecondSure()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        playTime = 0.3f;
        HOTween.To(transform, playTime,
          new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));

        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        BlackBGControl.Instance.HideBlackBG(0f);
    }

    /// <summary>
    /// 关闭这个window
    /// </summary>
    void HideCall()
    {
        // Runs when the slide-out tween completes, so the box stays active until it has moved
        // away.
        gameObject.SetActive(false);
    }
}
