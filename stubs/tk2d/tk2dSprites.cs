// Stand-in for 2D Toolkit (tk2d): sprites and text meshes hold what they show; nothing is drawn.
using UnityEngine;

/// <summary>
/// What every tk2d sprite shows: the sprite's name, colour, scale and sorting order (kept on the
/// object's Renderer, as the drawn mesh's is).
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The name of the sprite shown, as last given to SetSprite.</summary>
    public string CurrentSpriteName { get; private set; }

    public Color color { get; set; } = Color.white;

    public Vector3 scale { get; set; } = Vector3.one;

    public int SortingOrder
    {
        get { return renderer.sortingOrder; }
        set { renderer.sortingOrder = value; }
    }

    /// <summary>Shows the sprite of that name from the sprite's collection.</summary>
    public void SetSprite(string name)
    {
        CurrentSpriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite stretched to its dimensions (in pixels) from its nine slices.</summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions { get; set; }
}

/// <summary>A sprite of which only ClipRect (a share of its width and height, 0 to 1) shows.</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}

/// <summary>A line of text drawn with a tk2d font.</summary>
[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = "";

    public Vector3 scale { get; set; } = Vector3.one;

    public int SortingOrder
    {
        get { return renderer.sortingOrder; }
        set { renderer.sortingOrder = value; }
    }
}
