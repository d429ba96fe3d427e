/*
 * Each conversion entry shows one material-to-target item exchange and lets the player carry it
 * out. InitItem reads the recipe for an id from ConversionCenterData and the owned counts from
 * PlayerData, then fills the icons, counts, progress bar and name. It must run before the first
 * click, because the click handler relies on the fields it sets. A successful click deducts the
 * material, adds one target item, restarts the reward effect and calls InitItem again to redraw
 * everything from the updated counts.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class ConversionItem : MonoBehaviour
{
    public tk2dSprite TargetIcon;
    public tk2dSprite MaterialIcon;
    public tk2dTextMesh MaterialCount;
    public GameObject ProgressBar;
    public EasyFontTextMesh targetDescription;
    public GameObject Black;
    public ParticleSystem TargetPS;
    public BoxCollider ConverBt;

    /// <summary>
    /// Key for every ConversionCenterData lookup; it is set only in InitItem.
    /// </summary>
    private int conversionItemId;
    /// <summary>
    /// 当前材料数量
    /// </summary>
    private int curCount;
    /// <summary>
    /// 转化所需数量
    /// </summary>
    private int chargeCount;
    /// <summary>
    /// 被转化道具的编号
    /// </summary>
    private string itemType;
    /// <summary>
    /// 转化后道具的编号
    /// </summary>
    private string targetItemType;


    public void InitItem(int id)
    {
        conversionItemId = id;
        itemType = ConversionCenterData.Instance.GetItemType(conversionItemId);
        targetItemType = ConversionCenterData.Instance.GetTargetItemType(conversionItemId);
        chargeCount = ConversionCenterData.Instance.GetMaterialCount(conversionItemId);

      

        // The collider is switched off when the material is short, so the button can't be pressed
        // until InitItem runs again with enough material.
        curCount = PlayerData.Instance.GetItemNum(itemType);
        if (curCount < chargeCount)
            ConverBt.enabled = false;
        else
            ConverBt.enabled = true;


        SetTargetIcon();
        SetMaterialIcon();
        SetMaterialCount();
        SetDescription();
    }

    /// <summary>
    /// 设置转化后道具的信息
    /// </summary>
    void SetTargetIcon()
    {   //设置道具图片
        TargetIcon.SetSprite(ConversionCenterData.Instance.GetTargetIcon(conversionItemId));
        //设置道具现有数量
        int count = PlayerData.Instance.GetItemNum(targetItemType);
        // Shows how many target items the player owns, not the recipe amount; it needs a child
        // named "Count" with a tk2dTextMesh.
        TargetIcon.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = count.ToString();
    }


    /// <summary>
    /// 设置转化道具的信息
    /// </summary>
    void SetMaterialIcon()
    {
     
        MaterialIcon.SetSprite(ConversionCenterData.Instance.GetMaterialIcon(conversionItemId));
        int count = PlayerData.Instance.GetItemNum(itemType);
        MaterialIcon.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = count.ToString();
    }

   /// <summary>
   /// 设置转化所需要的道具数量相关信息
   /// </summary>
    void SetMaterialCount()
    {        
        // Joins owned and required counts with the "I" character, e.g. 3 owned of 5 gives "3I5".
        MaterialCount.text = curCount + "I" + chargeCount;
        // Multiplying by 1f forces float division: 3 of 5 gives 0.6 instead of integer 0, and 7 of
        // 5 passes 1.4.
        ProgressBar.GetComponent<ProgressBar>().SetProgress((curCount*1f) / chargeCount);
    }

    /// <summary>
    /// 设置道具描述
    /// </summary>
    void SetDescription()
    {
        targetDescription.text = ConversionCenterData.Instance.GetTargetName(conversionItemId);
    }

    #region Button

    /// <summary>
    /// 转化按钮点击事件
    /// </summary>
    private void ConvertBtOnClick()
    {

        // Repeats the InitItem check at click time, so a press with too little material plays the
        // error sound and changes nothing.
        if (curCount < chargeCount)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Stopping by name first stops an earlier run of the effect, so quick repeated conversions
        // don't layer two scale tweens on the icon.
        StopCoroutine("ShowGetTargetEffect");
        StartCoroutine("ShowGetTargetEffect");
        //扣除数量
        PlayerData.Instance.ReduceItemNum(itemType, chargeCount);
        //添加数量
        PlayerData.Instance.AddItemNum(targetItemType, 1);
        // Re-initialising with the same id refreshes both counts, the progress bar and the button
        // state after the exchange.
        InitItem(conversionItemId);
    }


    IEnumerator ShowGetTargetEffect()
    {
        // Resets the scale first so a restarted effect always grows from normal size and not from
        // a half-finished tween.
        TargetIcon.transform.localScale = Vector3.one;
        HOTween.To(TargetIcon.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).Ease(EaseType.EaseOutBack));
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Magnet);
        TargetPS.Stop();
        // The wait matches the 0.3s grow tween, so the particles start at the largest scale and
        // the icon then shrinks back over 0.2s.
        yield return new WaitForSeconds(0.3f);
        TargetPS.Play();
        HOTween.To(TargetIcon.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
    }
    #endregion



}
