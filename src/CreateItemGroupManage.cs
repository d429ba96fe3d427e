/*
 * Lays out the run ahead as a chain of pooled item groups. Init reads how many ordered groups the
 * selected level has and fills the first stretch. Each later CreateRandomItemGroup call picks ids
 * with GetGroupId, spawns groups at nextItemGroupPos and asks CreateRoadManage for matching road,
 * moving the position forward by the road pieces it reports. RemoveItemGroup returns passed groups
 * to the pool and lowers the running length. Removing the level's last ordered group makes the
 * next fill call start the win check instead of spawning more.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class CreateItemGroupManage : MonoSingletonBase<CreateItemGroupManage>
{
    /// <summary>
    /// Every group spawned by CreateItemGroup, in spawn order; RemoveItemGroup only acts on members
    /// of this list.
    /// </summary>
    [HideInInspector]
    public List<Transform> itemGroupList = new List<Transform>();

    private SpawnPool itemPool;
    private Transform itemGroupTran;
    private ItemGroup itemGroup;
    /// <summary>
    /// Local position where the next group goes; it starts one road length out and moves forward by
    /// whole road pieces after each group.
    /// </summary>
    public Vector3 nextItemGroupPos = new Vector3(0, 0, CreateRoadManage.EachRoadLength);

    /// <summary>
    /// Length added during the current CreateRandomItemGroup call; reset to 0 at the start of each
    /// call.
    /// </summary>
    private float itemGroupLengthCount = 0;
    /// <summary>
    /// Target length for one fill call; Init sets it to 100.
    /// </summary>
    public float minItemGroupLength = 0;
    /// <summary>
    /// Twice the longest group spawned so far; the fill loop stops once the live length exceeds it.
    /// </summary>
    public float maxItemGroupLength = 0;
    /// <summary>
    /// Summed length of groups still spawned: it grows in CreateItemGroup and shrinks by what
    /// ItemGroup.Reset returns on removal.
    /// </summary>
    public float curItemGroupLength;
    private bool IsStart = true;

    private const int newPlayerItemGroupId = 2;
    private const int winItemGroupId = 1;

    /// <summary>
    /// 1-based position in the ordered id sequence; GetGroupId raises it to at most
    /// levelTotalItemGroupCount + 1.
    /// </summary>
    private int curOrderIndex = 0;
    private int levelTotalItemGroupCount = 0;
    /// <summary>
    /// Set by RemoveItemGroup when the level's last ordered group is removed.
    /// </summary>
    private bool isLevelOver = false;
    /// <summary>
    /// Lets the new-player group be handed out only once per Init.
    /// </summary>
    private bool isNewPlayerState = true;

    public override void Init()
    {
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }
        curItemGroupLength = 0f;
        minItemGroupLength = 100f;
        // Starting at 0 lets the first fill loop pass its cap check, since 0 > 0 is false.
        maxItemGroupLength = 0;
        isNewPlayerState = true;
        isLevelOver = false;
        int selectedLevel = PlayerData.Instance.GetSelectedLevel();
        // Id whose type count gives the level's number of ordered groups; for example, level 3
        // gives 2000000 + 30000 + 100 + 1 = 2030101.
        int groupId = 2000000 + selectedLevel * 10000 + 100 + 1;

        levelTotalItemGroupCount = ItemGroupData.Instance.GetDifficultyTypeCount(groupId);
        IsStart = true;
        CreateRandomItemGroup();
    }

    public void CreateRandomItemGroup()
    {
        // Once a win is set, no more groups are spawned.
        if (GameData.Instance.isWin)
        {
            return;
        }
        if (isLevelOver)
        {
            // The level's last ordered group has been removed, so instead of spawning, the win
            // check is started after a delay.
            StartCoroutine(MissionState.Instance.DelayCheckWin());
            return;
        }
        int itemGroupId = 0;
        itemGroupLengthCount = 0;
        // Example: the first group has length 40, so cur = 40, max = 80 and count = 40. The second
        // also has length 40, giving cur = 80; 80 > 80 is false, so a third is spawned, giving
        // count 120 ≥ 100 and the loop ends.
        while (itemGroupLengthCount < minItemGroupLength)
        {
            if (curItemGroupLength > maxItemGroupLength)
            {
                break;
            }
            itemGroupId = GetGroupId();
            int roadNum = CreateItemGroup(itemGroupId);
            // Advance by the road pieces CreateRoad built, so the next group starts where this
            // road ends.
            nextItemGroupPos += new Vector3(0, 0, roadNum * CreateRoadManage.EachRoadLength);
        }
    }
    /// <summary>
    /// Returns the new-player group first if stored data asks for it. In the ordered mode it then
    /// returns 2000000 + level*10000 + 100 + index; for level 3 with 5 groups that is 2030101
    /// through 2030105.
    /// </summary>
    private int GetGroupId()
    {
        if (PlayerData.Instance.GetNewPlayerState() && isNewPlayerState)
        {
            isNewPlayerState = false;
            return newPlayerItemGroupId;
        }
        if (!PlayerData.Instance.IsWuJinGameMode())
        {
            int selectedLevel = PlayerData.Instance.GetSelectedLevel();
            int groupId = 2000000 + selectedLevel * 10000;
            if (IsStart)
            {
                groupId += 100;
                if (curOrderIndex <= levelTotalItemGroupCount)
                {
                    curOrderIndex++;
                }
                if (curOrderIndex > levelTotalItemGroupCount)
                {
                     // Past the last ordered group, group 3 is returned on every further call.
                     return 3;
                }
                
                return groupId + curOrderIndex;
            }
        }
        else
        {
            // In the other mode, ids cycle upward from 2990101 through the count found for
            // 2990101, then wrap back to index 1.
            int groupId = 2990000;
            groupId += 100;
            int totalCount = ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1);
            if (curOrderIndex <= totalCount)
            {
                curOrderIndex++;
            }
            if (curOrderIndex > totalCount)
            {
                curOrderIndex = 1;
            }
            return groupId + curOrderIndex;
        }
        return 0;
    }

    /// <summary>
    /// Picks a random id by run distance. Up to 3500 it uses the +100 band; beyond that it picks
    /// +100 or +200 at 50/50. The level is the selected one, or 1 to 6 at random when
    /// IsWuJinGameMode is true. For example, distance 5000, rd 70 and level 2 give base 3020200,
    /// plus a random index from 1.
    /// </summary>
    private int WuJin()
    {

        int groupId = 3000000;
        int random;
        if (GameData.Instance.RunDistance <= 3500)
        {
            groupId += 100;
            if (!PlayerData.Instance.IsWuJinGameMode())
            {
                int selectedLevel = PlayerData.Instance.GetSelectedLevel();
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
            else
            {
                int selectedLevel = Random.Range(1, 7);
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
        }
        else if (GameData.Instance.RunDistance <= 6000)
        {
            int rd = Random.Range(0, 100);
            if (rd < 50)
            {
                groupId += 100;
            }
            else
            {
                groupId += 200;
            }
            if (!PlayerData.Instance.IsWuJinGameMode())
            {
                int selectedLevel = PlayerData.Instance.GetSelectedLevel();
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
            else
            {
                int selectedLevel = Random.Range(1, 7);
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
        }
        else
        {
            int rd = Random.Range(0, 100);
            if (rd < 50)
            {
                groupId += 100;
            }
            else
            {
                groupId += 200;
            }
            if (!PlayerData.Instance.IsWuJinGameMode())
            {
                int selectedLevel = PlayerData.Instance.GetSelectedLevel();
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
            else
            {
                int selectedLevel = Random.Range(1, 7);
                groupId += selectedLevel * 10000;
                random = Random.Range(1, ItemGroupData.Instance.GetDifficultyTypeCount(groupId + 1));
            }
        }
        return groupId + random;
    }

    //创建物品集合
    private int CreateItemGroup(int itemGroupId)
    {
        // Spawns a pooled group under this object at nextItemGroupPos and initialises it with the
        // id. It adds its length to both running totals, widens the cap if needed, and returns the
        // number of road pieces CreateRoad built for the group's road type and length.
        itemGroupTran = itemPool.Spawn("ItemGroup", this.transform);
        itemGroupTran.parent = this.transform;
        itemGroupTran.localPosition = nextItemGroupPos;
        itemGroup = itemGroupTran.GetComponent<ItemGroup>();
        itemGroup.Init(itemGroupId);
        itemGroupLengthCount += itemGroup.itemGroupLength;
        curItemGroupLength += itemGroup.itemGroupLength;

        itemGroupList.Add(itemGroupTran);

        if (itemGroup.itemGroupLength * 2 > maxItemGroupLength)
        {
            maxItemGroupLength = itemGroup.itemGroupLength * 2;
        }

        return CreateRoadManage.Instance.CreateRoad(itemGroup.roadType, itemGroup.itemGroupLength);
    }

    public void RemoveItemGroup(Transform itemGroupTemp)
    {
        if (itemGroupList.Contains(itemGroupTemp))
        {
            ItemGroup curItemGroup = itemGroupTemp.GetComponent<ItemGroup>();
            float length = curItemGroup.Reset();
            // Only in the ordered mode: the id's last two digits are its index, so 2030105 % 100 =
            // 5 marks the last group when the level has 5.
            if (!PlayerData.Instance.IsWuJinGameMode() && curItemGroup.itemGroupId % 100 == levelTotalItemGroupCount)
            {
                isLevelOver = true;
            }
            curItemGroupLength -= length;
            itemPool.Despawn(itemGroupTemp);
            itemGroupList.Remove(itemGroupTemp);
        }
    }

    public void RemoveAllItemGroup()
    {
        // Each group's Reset returns the length to subtract before it goes back to the pool; the
        // list is cleared once, after the loop.
        for (int i = 0; i < itemGroupList.Count; i++)
        {
            float length = itemGroupList[i].GetComponent<ItemGroup>().Reset();
            curItemGroupLength -= length;
            itemPool.Despawn(itemGroupList[i]);
        }
        itemGroupList.Clear();
    }

    /// <summary>
    /// Replaces all groups with the win group (id 1), placed its own length ahead of the player; it
    /// is not added to itemGroupList.
    /// </summary>
    public void Win()
    {
        RemoveAllItemGroup();
        itemGroupTran = itemPool.Spawn("ItemGroup", this.transform);
        itemGroup = itemGroupTran.GetComponent<ItemGroup>();
        itemGroup.Init(winItemGroupId);
        itemGroupTran.localPosition = new Vector3(0, 0, PlayerController.Instance.transform.localPosition.z + itemGroup.itemGroupLength);
    }
}
