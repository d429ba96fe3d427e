/*
 * Tracks progress on the selected level's mission outside WuJin game mode. Init looks up the
 * level's mission ID and check type and resets the running value. Check drops reports of any other
 * type, adds to or replaces the value as IsAddNum decides, and passes the result to
 * MissionState.UpdateState.
 */
using UnityEngine;

public class MissionCheckManager : SingletonBase<MissionCheckManager> 
{
	public enum CheckType
	{
		CollectCoin =1, // 收集金币
		CollectNengLiangDou,// 收集能量豆
		CollectCaiXing,// 收集才星
		CollectChaoRenJieZhi,// 收集超人戒指
		CollectSaiWenJieZhi,// 收集塞纹戒指
		KillLitttlObstacle,// 杀死小怪
		KillDinosaur,// 杀死恐龙
		RecycleJumpObstacle,// 回收跳跃障碍
		RecycleRollObstacle,// 回收回滚障碍
		RecycleTollStation,// 回收收费站
		XiaHuaRollAndJump,// 下滑回滚和跳跃
		RecycleTuoBusObstacle,// 回收拖头屁股
		RecycleBusObstacle,// 回收公共汽车
		LimitTime,// 限时
	}


    int missionId ;// 当前关卡对应的难度关卡ID 
    int curCheckType ;// 当前检测的类型
    float missionNum;

    public void Init()
    {
        if (PlayerData.Instance.IsWuJinGameMode())
        {
            //不需要进行 初始化
            return;
        }

        missionId = LevelData.Instance.GetMissionId(PlayerData.Instance.GetSelectedLevel());
        curCheckType = MissionData.Instance.GetCheckType(missionId);
        missionNum = 0;

    }

    public void Check(CheckType checkType, float num)
    {
        if (PlayerData.Instance.IsWuJinGameMode())
        {
            return;
        }
        
        // Before Init runs, curCheckType is 0, which matches no CheckType because the numbering
        // starts at 1.
        if (curCheckType != (int)checkType)
        {
            return;
        }

        if(IsAddNum(checkType))
        {
            missionNum += num;
        }
        else
        {
            missionNum = num;
        }

        MissionState.Instance.UpdateState(missionNum);

    }

    bool IsAddNum(CheckType checkType)
    {
        switch (checkType)
        {
            
            // Every type reaches this default, so each Check replaces the value instead of summing
            // it.
            default: return false;
        }
    }

   
}
