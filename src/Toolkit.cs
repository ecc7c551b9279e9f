/*
 * Helpers for filling a water array from its end, tweening a shown integer and reaching the
 * current Android activity.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Toolkit
{
    /// <summary>
    /// 把 id 放进最下面的空位
    /// </summary>
    public static void AddWater(int[] water, int id)
    {
        // The last index is the bottom, so [0,0,3,5] with 7 becomes [0,7,3,5]; a full array stays
        // unchanged.
        for (int i = water.Length - 1; i >= 0; i--)
        {
            if (water[i] == 0)
            {
                water[i] = id;
                return;
            }
        }
    }

    /// <summary>
    /// 数字从 from 走到 to，每次取整（向上）后交给 text 和 onValue
    /// </summary>
    public static Tweener NumWalkCeil(float from, float to, float time, Text text, Action<int> onValue)
    {
        float value = from;
        return DOTween.To(() => value, x =>
        {
            value = x;
            // Ceiling rounds up, so counting down from 10 to 0 shows 10 until x drops to 9.
            int num = (int)Math.Ceiling(x);
            if (text != null) text.text = num.ToString();
            onValue?.Invoke(num);
        }, to, time).SetEase(Ease.Linear);
    }

    public static AndroidJavaObject GetUnityActive()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
}
