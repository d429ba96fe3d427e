using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// What the scene files hold, built in code: plain objects with their components, blank
/// placeholders in the Inspector fields left unset, and the prefabs of the pools and of
/// Resources.Load. No art: sprites and models are blank.
/// </summary>
public static class Build
{
    /// <summary>
    /// A new object under the parent (a root when parent is null), at its local origin.
    /// </summary>
    public static GameObject Object(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
            go.layer = parent.gameObject.layer;
        }
        return go;
    }

    /// <summary>
    /// A new object under the parent carrying the component T.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Object(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The child at the path ("Star1/Count"), made where it is missing.
    /// </summary>
    public static Transform Child(Transform parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            Transform child = parent.FindChild(name);
            parent = child != null ? child : Object(name, parent).transform;
        }
        return parent;
    }

    /// <summary>
    /// The star awards' rows under the box, "AwardStar1..3", each with three slots "Award0..2" of
    /// an icon and its count.
    /// </summary>
    public static List<Transform> AwardStars(Transform box)
    {
        List<Transform> rows = new List<Transform>();
        for (int star = 1; star <= 3; star++)
        {
            Transform row = Object("AwardStar" + star, box).transform;
            for (int i = 0; i < 3; i++)
            {
                Transform award = Object("Award" + i, row).transform;
                Add<tk2dSprite>("Icon", award);
                Add<tk2dTextMesh>("Count", award);
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// A box object with the trigger collider the road's items and checks carry.
    /// </summary>
    public static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    /// <summary>
    /// Gives every unset Inspector field (public or [SerializeField], not [HideInInspector], not
    /// readonly) of type GameObject, Transform or a concrete component a new blank child named after
    /// the field, carrying that component; recursively for the new components. A field whose
    /// component type an ancestor object carries gets the ancestor's component instead (the
    /// back-reference a scene would hold, and no endless nesting).
    /// </summary>
    public static void FillInspectorFields(GameObject root)
    {
        foreach (Component c in root.GetComponentsInChildren<Component>(true))
        {
            if (c.gameObject != root)
            {
                continue;
            }
            for (System.Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (InInspector(f) && (UnityEngine.Object)f.GetValue(c) == null && Placeholder(c, f.FieldType, f.Name) is object value)
                    {
                        f.SetValue(c, value);
                    }
                }
            }
        }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            FillInspectorFields(root.transform.GetChild(i).gameObject);
        }
    }

    static bool InInspector(FieldInfo f)
    {
        return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
            && !f.IsDefined(typeof(System.NonSerializedAttribute), false) && !f.IsDefined(typeof(HideInInspector), false)
            && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType);
    }

    static object Placeholder(Component owner, System.Type type, string name)
    {
        bool isComponent = typeof(Component).IsAssignableFrom(type) && type != typeof(Transform);
        if (type != typeof(GameObject) && type != typeof(Transform) && !(isComponent && !type.IsAbstract))
        {
            return null;
        }
        if (isComponent)
        {
            for (Transform t = owner.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent(type) is Component existing)
                {
                    return existing;
                }
            }
        }
        GameObject child = new GameObject(name);
        child.transform.SetParent(owner.transform, false);
        if (type == typeof(GameObject))
        {
            return child;
        }
        if (type == typeof(Transform))
        {
            return child.transform;
        }
        return child.AddComponent(type);
    }

    /// <summary>
    /// Fills the Inspector fields still unset with blank placeholders, then makes it a prefab.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        FillInspectorFields(go);
        Runner.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// A shop pack prefab (ShopItem), as "UIScene/ShopItem" and "UIScene/GameShopItem" hold it: its
    /// texts and icon, and the count rows whose children SetNumberText finds by name, on the layer
    /// of the shop that lists it.
    /// </summary>
    public static GameObject ShopItem(string name, int layer)
    {
        ShopItem item = Add<ShopItem>(name, null);
        item.gameObject.layer = layer;
        item.DoubleCoin = Add<EasyFontTextMesh>("DoubleCoin", item.transform).gameObject;
        item.CoinGiftCount = CountRow("CoinGiftCount", item.transform);
        item.JewelGiftCount = CountRow("JewelGiftCount", item.transform);
        item.JewelCount = CountRow("JewelCount", item.transform);
        FillInspectorFields(item.gameObject);
        // The discount label shows and hides with its tag.
        item.DiscountText.transform.SetParent(item.DiscountGO.transform, false);
        return Prefab(item.gameObject);
    }

    static GameObject CountRow(string name, Transform parent)
    {
        GameObject row = Object(name, parent);
        Add<EasyFontTextMesh>("BuyCountText", row.transform);
        Add<EasyFontTextMesh>("GiftCountText", row.transform);
        Add<tk2dSprite>("BuyIconSprite", row.transform);
        Add<tk2dSprite>("GiftIconSprite", row.transform);
        return row;
    }

    /// <summary>
    /// The heroes' models, one prefab each in the pool "ModelPool", named as ModelData names them:
    /// an Animation with a clip for each of AnimationManager's states, the bones the player's
    /// particles hang on and the body renderer.
    /// </summary>
    public static void ModelPool()
    {
        SpawnPool pool = PoolManager.Pools.Create("ModelPool");
        foreach (string name in new[] { "SunWuKong", "WuChang", "NuZhong", "LuoLiSi", "Aoteman" })
        {
            GameObject model = Object(name, null);
            Animation animation = model.AddComponent<Animation>();
            AnimationManager manager = model.AddComponent<AnimationManager>();
            foreach (FieldInfo field in typeof(AnimationManager).GetFields())
            {
                if (field.FieldType == typeof(AnimationManager.AnimationSet))
                {
                    AnimationClip clip = new AnimationClip();
                    clip.name = field.Name;
                    // The run and the opening go round until another state takes over.
                    clip.wrapMode = field.Name == "run" || field.Name == "opening" ? WrapMode.Loop : WrapMode.ClampForever;
                    animation.AddClip(clip, clip.name);
                    AnimationManager.AnimationSet set = new AnimationManager.AnimationSet();
                    set.animation = clip;
                    field.SetValue(manager, set);
                }
            }
            Object("Bip01", model.transform);
            Object("Bip02", model.transform);
            Add<SkinnedMeshRenderer>("Body", model.transform);
            pool.AddPrefab(Prefab(model).transform);
        }
    }
}
