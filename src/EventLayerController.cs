/*
 * Limits the layers the tk2d UI camera raycasts against, so input reaches only objects on the
 * chosen EventLayer, and stores that choice in CurEventLayer. The turnplate box resets it to UI
 * when it closes.
 */
using UnityEngine;

/// <summary>
/// 事件层控制
/// </summary>
[RequireComponent(typeof(tk2dUICamera))]
public class EventLayerController : MonoSingletonBase<EventLayerController> {
    public EventLayer CurEventLayer;
    [HideInInspector]
    public tk2dUICamera UICamera;

    public override void Init() {

    }

    /// <summary>
    /// 设置摄像机层
    /// </summary>
    public void SetEventLayer(EventLayer layer) {
        if (UICamera == null) { UICamera = GetComponent<tk2dUICamera>(); }
        // Each mask is the single bit 1 << n for layer n. 32 is layer 5, 4096 is layer 12, 8192 is
        // layer 13 and 16384 is layer 14, while -1 sets every bit. Any unlisted value changes
        // nothing, including CurEventLayer.
        switch (layer) {
            case EventLayer.EveryThing:
                UICamera.AssignRaycastLayerMask(-1);
                CurEventLayer = EventLayer.EveryThing;
                break;
            case EventLayer.UI:
                UICamera.AssignRaycastLayerMask(32);
                CurEventLayer = EventLayer.UI;
                break;
            case EventLayer.Dialog:
                UICamera.AssignRaycastLayerMask(4096);
                CurEventLayer = EventLayer.Dialog;
                break;
            case EventLayer.SecondDialog:
                UICamera.AssignRaycastLayerMask(8192);
                CurEventLayer = EventLayer.SecondDialog;
                break;
            case EventLayer.ThirdDialog:
                UICamera.AssignRaycastLayerMask(16384);
                CurEventLayer = EventLayer.ThirdDialog;
                break;
        }
    }
}
