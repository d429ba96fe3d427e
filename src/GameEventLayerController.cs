/*
 * Controls which UI controls accept input by setting the raycast layer masks of two tk2d UI
 * cameras for a chosen event layer. The current layer is remembered as the previous one on each
 * change, so SetPreEventLayer can return to it.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUICamera))]
public class GameEventLayerController : MonoSingletonBase<GameEventLayerController> {
	
	public enum EventLayer{
		Nothing,
		UI,
		Dialog,
		SecondDialog,
		ThirdDialog,
		ForthDialog,
		GuideLayer
	}
	
	public tk2dUICamera UICamera;
	public tk2dUICamera DialogCamera;
	private EventLayer preLayer = EventLayer.UI;
	private EventLayer curLayer = EventLayer.UI;
	
	public override void Init(){
		
	}
	
	/// <summary>
	/// Cameras are found lazily: UICamera from this object, and DialogCamera from the scene object
	/// named "DialogCamera".
	/// </summary>
	public void SetEventLayer(EventLayer layer){
		if(UICamera == null){
			UICamera = GetComponent<tk2dUICamera>();
		}
		if(DialogCamera == null){
			DialogCamera = GameObject.Find("DialogCamera").GetComponent<tk2dUICamera>();
		}
		
		// preLayer is overwritten on every call, SetPreEventLayer included. For example, UI then
		// Dialog then SetPreEventLayer gives UI with preLayer Dialog, so calling it again toggles.
		preLayer = curLayer;
		curLayer = layer;
		
		
		// Each mask has a single bit set: 32 is layer 5, 4096 is 12, 8192 is 13, 16384 is 14,
		// 32768 is 15 and 262144 is 18. A mask of 0 blocks all raycasts for that camera.
		switch(layer){
		case EventLayer.Nothing:
			UICamera.AssignRaycastLayerMask(0);
			DialogCamera.AssignRaycastLayerMask(0);
			break;
		case EventLayer.UI:
			DialogCamera.AssignRaycastLayerMask(0);
			UICamera.AssignRaycastLayerMask(32);
			break;
		case EventLayer.Dialog:
			DialogCamera.AssignRaycastLayerMask(0);
			UICamera.AssignRaycastLayerMask(4096);
			break;
		case EventLayer.SecondDialog:
			DialogCamera.AssignRaycastLayerMask(0);
			UICamera.AssignRaycastLayerMask(8192);
			break;
		case EventLayer.ThirdDialog:
			DialogCamera.AssignRaycastLayerMask(16384);
			UICamera.AssignRaycastLayerMask(16384);
			break;
		case EventLayer.ForthDialog:
			DialogCamera.AssignRaycastLayerMask(32768);
			UICamera.AssignRaycastLayerMask(32768);
			break;
		case EventLayer.GuideLayer:
			DialogCamera.AssignRaycastLayerMask(262144);
			UICamera.AssignRaycastLayerMask(0);
			break;
		}
		
		
		
	}
	
	public void SetPreEventLayer(){
		SetEventLayer(preLayer);
	}
	
	public EventLayer GetPreEventLayer(){
		return preLayer;
	}
	
}
