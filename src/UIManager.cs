/*
 * Keeps one panel instance per type: the first OpenUI builds it from its prefab under the active
 * Canvas and runs Init once, and later calls only reopen it with new data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : UnityDoDesSingle<UIManager>
{
    Dictionary<Type, BaseUI> uis = new Dictionary<Type, BaseUI>();

    /// <summary>
    /// 第一次打开时从 UI/类名 加载到 Canvas 下并 Init
    /// </summary>
    public void OpenUI<T>(BaseUIData data = null) where T : BaseUI
    {
        if (!uis.TryGetValue(typeof(T), out BaseUI ui))
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/" + typeof(T).Name));
            go.transform.SetParent(GameObject.Find("Canvas").transform, false);
            ui = go.GetComponent<T>();
            uis.Add(typeof(T), ui);
            ui.Init();
        }
        ui.Open(data);
    }

    public void HideUI<T>() where T : BaseUI
    {
        // Hiding a type that was never opened does nothing.
        if (uis.TryGetValue(typeof(T), out BaseUI ui))
        {
            ui.Hide();
        }
    }
}
