using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;//Unity事件

/// <summary>
/// UI - Toggle
/// </summary>
public class QWUIToggle : MonoBehaviour
{
    /// <summary>
    /// 活动物体 - 在该Toggle激活后触发该物体是否激活 - activity object
    /// </summary>
    public GameObject activityObj;

    /// <summary>
    /// Toggle that mirrors its isOn state onto activityObj.
    /// </summary>
    void  Awake()
    {
        Toggle toggle = gameObject.GetComponent<Toggle>();
        // Without a Toggle no listener is added and activityObj keeps its scene state.
        if (toggle == null) { Debug.LogError("Toggle is not exist!"); return; }
        //开始监听
        toggle.onValueChanged.AddListener(ks);
        // Syncs activityObj to the initial isOn, since onValueChanged does not fire for the
        // starting value.
        SetStart(toggle);
    }

    /// <summary>
    /// 开始参数
    /// </summary>
    void SetStart(Toggle toggle)
    {
        ActivityObj(toggle.isOn);
    }

    /// <summary>
    /// 对象激活
    /// </summary>
    /// <param name="value"></param>
    void ActivityObj(bool value)
    {
        if (IsExistActivityObj())
        {
            activityObj.SetActive(value);
        }
        else
        {
            // IsExistActivityObj has already logged this, so a missing object warns twice.
            Debug.LogWarning("activityObj is not exist!");
        }
    }

    /// <summary>
    /// 活动对象是否存在
    /// </summary>
    bool IsExistActivityObj()
    {
        if (activityObj == null)
        {
            Debug.LogWarning("activityObj is not exist!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 相应到Toggle的值改变
    /// </summary>
    void ks(bool value)
    {
        ActivityObj(value);
    }
}
