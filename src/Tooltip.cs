/*
 * Each ShowTooltip call makes a new copy of the Tooltip prefab under the active Canvas, sets its
 * text and destroys it 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 短暂显示的提示
/// </summary>
public class Tooltip : MonoBehaviour
{
    public Text text;

    public static void ShowTooltip(string str)
    {
        Debug.Log("提示：" + str);
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Tooltip"));
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);
        go.GetComponent<Tooltip>().text.text = str;
        GameObject.Destroy(go, 1.5f);
    }
}
