/*
 * Second confirmation popup for a model. Init sets the hint text from PayTipsData entry 6.
 * ShowSecondSure fills the model's name and icon, centers the popup, scales it in, raises the
 * event layer to ForthDialog and shows the black background with a zero duration. HideSecondSure
 * plays the close sound, tweens the popup downward and deactivates it through HideCall, sets the
 * layer to ThirdDialog and hides the background.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameOneKeyFullLevelBox : MonoBehaviour
{
    
    public tk2dSprite IconSprite;
    public tk2dSprite NameSprite;
    public EasyFontTextMesh HintText;

    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);
    public void Init()
    {
        HintText.text = PayTipsData.Instance.GetContent(6);
    }

    

    public void ShowSecondSure(int modelId)
    {
        NameSprite.SetSprite(ModelData.Instance.GetNameSprite(modelId));
        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        if (QualitySetting.IsHighQuality)
        {
            // Both quality levels scale up from zero; they differ only in duration and easing.
            transform.localScale = Vector3.zero;
            HOTween.To(transform, 0.5f,
                new TweenParms()
                .Prop("localScale", Vector3.one)
            .Ease(EaseType.EaseOutBack));
        }
        else
        {
            transform.localScale = Vector3.zero;
            HOTween.To(transform, 0.3f,
                new TweenParms().Prop("localScale", Vector3.one)
                .Ease(EaseType.EaseOutBounce));
        }
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ForthDialog);
        BlackBGGameScene.Instance.ShowBlackBG(60, 0, 0.5f, EventLayer.ThirdDialog);
        
    }

    public void HideSecondSure()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        playTime = 0.3f;
        
        // The popup moves to (0,-1000,0), and ShowSecondSure puts it back at the center next time.
        HOTween.To(transform, playTime,
            new TweenParms().Prop("localPosition", -hidePos)
            .Ease(EaseType.EaseInOutBounce)
            .OnComplete(HideCall));
        // The layer is set to ThirdDialog directly rather than restored from a saved value.
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
        BlackBGGameScene.Instance.HideBlackBG(0);
    }

    void HideCall()
    {
        gameObject.SetActive(false);
    }
}
