using UnityEngine;

/// <summary>
/// Base of everything laid on the road, pickups (PropsBase) and obstacles (ObstacleBase). The
/// runner's checks call these on any item they touch; an item overrides what it does.
/// </summary>
public class ItemBase : MonoBehaviour
{
    public ItemType itemType;

    /// <summary>
    /// Set once the item has hurt the runner, so it does not count as passed.
    /// </summary>
    [HideInInspector]
    public bool IsHertPlayer = false;

    /// <summary>
    /// Set while the magnet pulls the item in; touching it then does not collect it again.
    /// </summary>
    [HideInInspector]
    public bool isUseAbsorbing = false;

    /// <summary>
    /// Gets the item ready when its group is laid out.
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// The runner touched the item.
    /// </summary>
    public virtual void GetItem()
    {
    }

    /// <summary>
    /// The runner is coming close.
    /// </summary>
    public virtual void PlayItemAnimation()
    {
    }

    /// <summary>
    /// Puts the item back as it was before it goes back to the pool.
    /// </summary>
    public virtual void Reset()
    {
    }

    public virtual void MustKillEffect(PlayerController.MustKillKind mustKind)
    {
    }

    public virtual void UseAbsorbAnim(Transform target)
    {
    }
}
