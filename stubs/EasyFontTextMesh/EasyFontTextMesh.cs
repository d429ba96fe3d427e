// Stand-in for Easy Font (EasyFontTextMesh): a text renderer that holds its text and colours; nothing is drawn.
using UnityEngine;

/// <summary>Text drawn with a gradient from FontColorTop to FontColorBottom and an outline.</summary>
public class EasyFontTextMesh : MonoBehaviour
{
    public string text { get; set; } = "";

    public Color FontColorTop { get; set; } = Color.white;

    public Color FontColorBottom { get; set; } = Color.white;

    public Color OutlineColor { get; set; } = Color.black;
}
