/*
 * Each subclass T gets its own static instance, made on the first Get on a new object kept across
 * scene loads; a destroyed instance compares as null and is made again.
 */
using UnityEngine;

/// <summary>
/// 单例：第一次 Get 时创建挂着 T 的物体，切换场景不销毁
/// </summary>
public class UnityDoDesSingle<T> : MonoBehaviour where T : UnityDoDesSingle<T>
{
    static T ins;
    public static T Get
    {
        get
        {
            if (ins == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                ins = go.AddComponent<T>();
            }
            return ins;
        }
    }
}
