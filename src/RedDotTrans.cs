/*
 * Names the child Transform under which RedDotRecver places its dot. If none is assigned, Awake
 * tries a child called "RedDot" and then the first child. In the editor, OnDrawGizmos only tries
 * the first child, and draws a red sphere at the target.
 */
using UnityEngine;
using QWLib;

public class RedDotTrans : QWMonoBehaviour {

    public Transform redDotTrans;

    private void Awake()
    {
        if (redDotTrans.IsNullOrDestroyed())
        {
            redDotTrans = _transform.Find("RedDot");
        }

        if (redDotTrans.IsNullOrDestroyed())
        {
            if (_transform.childCount > 0)
            {
                redDotTrans = _transform.GetChild(0);
            }
        }
    }

    void OnDrawGizmos()
    {
        if (redDotTrans.IsNullOrDestroyed())
        {
            if (_transform.childCount > 0)
            {
                redDotTrans = _transform.GetChild(0);
            }
        }

        if (redDotTrans != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(redDotTrans.position, 0.1f);
        }
    }
}
