/*
 * Shows a record panel with the player's selected model and the latest score. Init spawns the
 * model prefab once from the "ModelPool" pool into modelListContainer, marks its AnimationManager
 * as not playing and moves its direct children to the container's layer. Show fills the score text
 * and starts the background particles; Hide stops them and hands the back key to ScoreBox.
 */
using UnityEngine;
using PathologicalGames;

public class GameRecordBox : MonoBehaviour
{
    public static GameRecordBox Instance = null;
    public Transform modelListContainer;
    public ParticleSystem BackgroundPS;

    public tk2dTextMesh BestDistanceText; 

    private int selectModelId;

    private Transform modelTran;

    public void Init()
    {
        Instance = this;
        selectModelId = PlayerData.Instance.GetSelectedModel();

        SpawnPool modelPool = PoolManager.Pools["ModelPool"];
        modelTran = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));
        modelTran.parent = modelListContainer;
        modelTran.localPosition = new Vector3(0,-.75f,0);
        modelTran.localRotation = Quaternion.Euler(0, 180, 0);
        modelTran.localScale = new Vector3(.25f,.25f,.25f);
        modelTran.gameObject.SetActive(true);

        modelTran.GetComponent<AnimationManager>().isNotPlayingModel = true;
        modelTran.GetComponent<AnimationManager>().Init();

        // Only direct children get the layer; deeper descendants keep their own.
        for (int i = 0; i < modelTran.childCount; i++)
        {
            modelTran.GetChild(i).gameObject.layer = modelListContainer.gameObject.layer;
        }
    }

    public void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.RecordBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;

        // ScoreCount is truncated toward zero, so 1234.9 shows as "1234".
        BestDistanceText.text = ((int)GameData.Instance.ScoreCount).ToString();

        gameObject.SetActive(true);

        BackgroundPS.Play();
    }

    public void Hide() 
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        gameObject.SetActive(false);

        BackgroundPS.Stop();
    }

    /// <summary>
    /// Closing returns to the score box.
    /// </summary>
    private void CloseOnClick()
    {
        Hide();
        ScoreBox.Instance.Show();
    }
}
