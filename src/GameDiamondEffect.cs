/*
 * Pooled diamond effect with an optional "xN" count label that tweens its transform to _to and
 * then hands its GameObject back to the pool manager.
 */
using UnityEngine;
using QWLib; 
using DG.Tweening;

public class GameDiamondEffect : BaseEffect
{
    [SerializeField]
    public Vector3 _from;
    [SerializeField]
    public Vector3 _to;
    [SerializeField]
    public float _seconds;

    private QWText _number;

    protected override void onAwake()
    {
        base .onAwake();
        _number = _transform.FindChild<QWText>("Diamond/QWText");
        _number.text = string.Empty;
    }

    public void SetNumber(uint count)
    {
        if(_number.IsNullOrDestroyed())
        {
            return;
        }
        // Counts of 0 or 1 show no label, and larger counts show, for example, "x3".
        if (count <= 1)
        {
            _number.text = string.Empty;
        }
        else
        {
            _number.text = string.Format("x{0}", count); 
        }
    }

    public void MoveTo()
    {
        // The move takes a fixed 1.5 seconds, and the object is recycled only when the tween
        // completes.
        transform.DOMove(_to, 1.5f).OnComplete(OnTweenComplete);
    }

    void OnTweenComplete()
    {
        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(transform.gameObject);
    }
}
