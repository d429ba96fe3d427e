/*
 * Model showcase screen. Init spawns the selected model from the "ModelPool" pool into the
 * container, sets up its animation, moves its children onto the container's layer, initializes the
 * upgrade panel and finds the UI camera. Show records the back-key state, slides the upgrade panel
 * in, shows the money box with Hide as its back handler, starts the idle animation loop and
 * stretches the UI camera. Hide undoes the camera and back-key changes. Init must run before Show,
 * because Show uses modelAnim and UICamera.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameModelBox : MonoBehaviour {
    public static GameModelBox Instance;
    public Transform modelListContainer;
    public GameUpgradePart upgradePart;
    public BackgroundEffect UIBG;

    private AnimationManager modelAnim;
    private int selectModelId;
    private tk2dCamera UICamera;

    private float playTime = 0.3f;
    private float randomDeltaTime = 6;
    public void Init() {
        Instance = this;

        selectModelId = PlayerData.Instance.GetSelectedModel();
        PathologicalGames.SpawnPool modelPool = PathologicalGames.PoolManager.Pools["ModelPool"];
        Transform model = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));
		model.parent = modelListContainer;
		model.localPosition = new Vector3(0, -0.3f, 0);
        model.localScale = Vector3.one;
        model.localRotation = Quaternion.Euler(0, 180, 0);
        model.gameObject.SetActive(true);
        modelAnim = model.GetComponent<AnimationManager>();

        modelAnim.isNotPlayingModel = true;
        modelAnim.Init();

        // Only direct children are moved to the new layer. Deeper descendants keep their own
        // layer.
        for (int i = 0; i < model.childCount; i++) {
            model.GetChild(i).gameObject.layer = modelListContainer.gameObject.layer;
        }

        upgradePart.Init(selectModelId);

        if (UICamera == null)
        {
            UICamera = GameObject.Find("UICamera").GetComponent<tk2dCamera>();
        }
    }

    /// <summary>
    /// PlayModelAnim and PlayAnim alternate through Invoke. The opening animation plays, then
    /// StandUp after GetKaiChangTime seconds, then the opening again after a random delay. Both
    /// methods cancel both pending invokes first, so only one call is ever scheduled.
    /// </summary>
    void PlayModelAnim() {
        modelAnim.animationState = modelAnim.Opening;
        CancelInvoke("PlayModelAnim");
        CancelInvoke("PlayAnim");
        Invoke("PlayAnim", ModelData.Instance.GetKaiChangTime(selectModelId));
    }

    void PlayAnim() {
        // The 10f argument selects the float overload, so the delay is any value from 5 to 10
        // seconds.
        randomDeltaTime = Random.Range(5, 10f);
        modelAnim.animationState = modelAnim.StandUp;
        CancelInvoke("PlayAnim");
        CancelInvoke("PlayModelAnim");
        Invoke("PlayModelAnim", randomDeltaTime);
    }

    public void Show() {
        GameBackClickManage.Instance.PreType = GameBackClickManage.Instance.CurShowType;
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;

        gameObject.SetActive(true);
        UIBG.ShowPS();
        // The panel starts 350 units below and tweens up to zero. TimeScaleIndependentUpdate keeps
        // the tween running even when Time.timeScale is 0.
        upgradePart.transform.localPosition = new Vector3(0, -350, 0);

        if (QualitySetting.IsHighQuality) {
            playTime = 0.5f;
            HOTween.To(upgradePart.transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack));
        } else {
            playTime = 0.3f;
            HOTween.To(upgradePart.transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate));
        }
        // The money box's back button calls this box's Hide.
        GameMoneyBox.Instance.Show(Hide);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);

        PlayModelAnim();
        UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;
    }

    public void Hide() {
        UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;

        GameBackClickManage.Instance.CurShowType = GameBackClickManage.Instance.PreType;
        // After returning to RebornBox, PreType is cleared to Null; otherwise it becomes Game.
        if (GameBackClickManage.Instance.PreType == GameBackClickManage.ShowType.RebornBox) {
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        } else {
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Game;
        }

        gameObject.SetActive(false);
        
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
    }

    /// <summary>
    /// Only the id is changed. The spawned model stays the same, but the next opening delay is
    /// looked up with this id.
    /// </summary>
    public void UpgradeModel(int modelId) {
        selectModelId = modelId;
    }
}
