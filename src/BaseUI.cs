/*
 * Base for panels that UIManager creates once per type; Open and Hide only toggle the panel
 * object's active state.
 */
using UnityEngine;

public class BaseUIData
{
}

public abstract class BaseUI : MonoBehaviour
{
    public abstract string UIPrefabName { get; }
    public abstract string UIDescribe { get; }

    public virtual void Init()
    {
    }

    public virtual void Open(BaseUIData data = null)
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
