/*
 * Runs an action after a wait, once or without end, as a coroutine on a singleton kept across
 * scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

public class DelayedUtility : UnityDoDesSingle<DelayedUtility>
{
    /// <summary>
    /// time 秒后执行一次
    /// </summary>
    public void DelayedFunc(Action action, float time)
    {
        StartCoroutine(Delayed(action, time, false));
    }

    /// <summary>
    /// 每隔 time 秒执行一次（先等待）
    /// </summary>
    public void DelayedWhileFunc(Action action, float time)
    {
        StartCoroutine(Delayed(action, time, true));
    }

    IEnumerator Delayed(Action action, float time, bool loop)
    {
        do
        {
            // The wait comes before each call, so a time of 2 runs a looping action at 2, 4 and 6
            // seconds.
            yield return new WaitForSeconds(time);
            action();
        } while (loop);
    }
}
