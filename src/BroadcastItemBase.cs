/*
 * Base for one broadcast entry view: places it at a local position, keeps its BroadcastModel, and
 * reports a display length that defaults to zero.
 */
using QWData;
using UnityEngine;
using QWLib;

// 广播基类
public class BroadcastItemBase : QWMonoBehaviour
{
    protected BroadcastModel _model;

    public void InitPos(Vector3 pos)
    {
        _transform.localPosition = pos;
    }

    // 设置数据
    public virtual void SetData(BroadcastModel model)
    {
        _model = model;
    }

    public virtual float ItemLength()
    {
        return 0;
    }
}
