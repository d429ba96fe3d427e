/*
 * Switches a tk2dUICamera's raycast mask between two dialog layers and records which one is
 * active. 4096 is 1 << 12 and 8192 is 1 << 13, the layer indices BlackBGControl gives Dialog and
 * SecondDialog.
 */
using UnityEngine;
/// <summary>
/// 对话框摄像机层
/// </summary>


[RequireComponent(typeof(tk2dUICamera))]
public class DialogCameraLayerControl : MonoSingletonBase<DialogCameraLayerControl> {
    [HideInInspector]
    public tk2dUICamera UICamera;
    [HideInInspector]
    public DialogEventLayer CurDialogEventLayer;

    public enum DialogEventLayer {
        Dialog=0,
        SecondDialog=1,
    }

    public override void Init() {

    }

    /// <summary>
    /// 设置摄像机层
    /// </summary>
    public void SetEventLayer(DialogEventLayer layer) {
        // The camera is fetched lazily because Init is empty, and RequireComponent keeps the
        // component present.
        if (UICamera == null) { UICamera = GetComponent<tk2dUICamera>(); }
        switch (layer) {
            case DialogEventLayer.Dialog:
                UICamera.AssignRaycastLayerMask(4096);
                CurDialogEventLayer = DialogEventLayer.Dialog;
                break;
            case DialogEventLayer.SecondDialog:
                UICamera.AssignRaycastLayerMask(8192);
                CurDialogEventLayer = DialogEventLayer.SecondDialog;
                break;
        }
    }
}
