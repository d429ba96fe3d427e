/*
 * Spawns an arrow prompt from the "ItemPool" spawn pool at a local position and despawns it two
 * seconds later. Start sets the static instance and looks up the pool, so it must run before
 * ShowMissionPrompt.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
/// <summary>
/// 任务体验区 提示键位管理器
/// </summary>
public class MissionPromptCheckManager : MonoBehaviour {

	public static MissionPromptCheckManager Instace;

	public enum PromptType
	{
		UpArrow,
		DownArrow
	}

	private SpawnPool itemPool;

	void Start ()
	{
		Instace = this;
		itemPool = PoolManager.Pools ["ItemPool"];
	}

	public void ShowMissionPrompt(PromptType type , Vector3 pos)
	{
		Transform item = itemPool.Spawn (GetNameByType(type));
		item.localPosition = pos;

		StartCoroutine (Recycle (item));
	}

	private string GetNameByType(PromptType type)
	{
		switch (type) {
		case PromptType.DownArrow:
			return "DownArrow";
		case PromptType.UpArrow:
			return "UpArrow";
		default:
			return string.Empty;
		}
	}

	IEnumerator Recycle(Transform tran)
	{
		// Each spawned prompt gets its own coroutine, so overlapping prompts despawn
		// independently.
		yield return new WaitForSeconds (2f);
		itemPool.Despawn (tran);
	}
}
