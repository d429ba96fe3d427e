/*
 * Shows the player icon keyed by id times 100 plus 1 (id 3 gives 301).
 */
using UnityEngine;

public class AoteJiazhuItem : MonoBehaviour {

	public tk2dSprite Icon;

	public void Init(int id){
		Icon.SetSprite(ModelData.Instance.GetPlayerIcon(id*100+1));
	}
}
