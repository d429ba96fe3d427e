/*
 * Plays the intro before a run: the selected model grows from nothing while the opening particles
 * play, then control passes to the player. Init spawns the model once from "ModelPool" at zero
 * scale, with its AnimationManager in the Fly state. Show sets the event layer to Nothing and
 * starts ComeOutEffect. When that ends it calls Hide, shows the player UI and starts
 * PlayerController running.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Holoville.HOTween;

public class GameStartBox : MonoBehaviour
{
    public static GameStartBox Instance = null;

    public Transform modelListContainer;

    public ParticleSystem KaiChangeParticle;


    private int selectModelId;

    private Transform modelTran;

    public void Init()
    {
        Instance = this;
        selectModelId = PlayerData.Instance.GetSelectedModel();

        SpawnPool modelPool = PoolManager.Pools["ModelPool"];
        modelTran = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));
        modelTran.parent = modelListContainer;
        modelTran.localPosition = Vector3.zero;
        modelTran.localRotation = Quaternion.Euler(0, 180, 0);
        modelTran.localScale = Vector3.zero;
        modelTran.gameObject.SetActive(true);

        AnimationManager amgr = modelTran.GetComponent<AnimationManager>();
        amgr.isNotPlayingModel = true;
        amgr.animationState = amgr.Fly;

        // Only direct children take the container's layer.
        for (int i = 0; i < modelTran.childCount; i++)
        {
            modelTran.GetChild(i).gameObject.layer = modelListContainer.gameObject.layer;
        }
    }

    public void Show()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.StartEffect);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);
        gameObject.SetActive(true);

        KaiChangeParticle.Play();

	StartCoroutine("ComeOutEffect");
    }

    public void Hide()
    {
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
        gameObject.SetActive(false);

        KaiChangeParticle.Stop();

        GameData.Instance.CurPlayerState = PlayerState.Null;
    }

    /// <summary>
    /// Resets the model, waits 0.2 s, then scales it to 0.4 and moves it to y -1.2 together over 2
    /// s at a linear rate.
    /// </summary>
    IEnumerator ComeOutEffect()
    {
        modelTran.localPosition = Vector3.zero;
        modelTran.localScale = Vector3.zero;
        yield return new WaitForSeconds(0.2f);
        HOTween.To(modelTran, 2f, new TweenParms().Prop("localScale", new Vector3(.4f, .4f, .4f)).Prop("localPosition", new Vector3(0f, -1.2f, 0f)).Ease(EaseType.Linear));
        // The 2 s wait matches the tween, so the run starts as the model settles, about 2.2 s
        // after Show.
        yield return new WaitForSeconds(2f);
        // Hide restores UI input and clears CurPlayerState before StartRun is called.
        Hide();
        UIManager.Instance.playerUI.gameObject.SetActive(true);
        PlayerController.Instance.StartRun();
    }
}
