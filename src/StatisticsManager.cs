/*
 * Defines the analytics event ids; every StatisticsManager call, from Init to SendEvent, turns its
 * arguments into one debug log line, with an event id shown by its enum name, such as
 * ClickWithdrawVideo.
 */
using UnityEngine;

public class StatisticsConfig
{
    public enum EventId
    {
        ClickJumpOverVideo,
        ClickTestTubeVideo,
        ClickWithdrawVideo,
        ClickMultipleGoldCoinsVideo
    }
}

/// <summary>
/// 没有接入统计服务，事件只写日志
/// </summary>
public class StatisticsManager : UnityDoDesSingle<StatisticsManager>
{
    public void Init(float sessionInterval)
    {
        Debug.Log("统计初始化 " + sessionInterval);
    }

    public void StartLevel(int levelid)
    {
        Debug.Log("统计 开始关卡 " + levelid);
    }

    public void FinishLevel(int levelid)
    {
        Debug.Log("统计 完成关卡 " + levelid);
    }

    public void SendEvent(StatisticsConfig.EventId id)
    {
        Debug.Log("统计 事件 " + id);
    }
}
