/*
 * Tweens the fromPos transform to toPos's position over moveTime seconds each time Move is called.
 * When the tween completes, it sets an integer parameter on nextAni so a follow-up animation can
 * start.
 */
using UnityEngine;
using DG.Tweening;

public class DoTween_MoveExtension : MonoBehaviour
{
    [Header("起点")]
    [SerializeField]
    Transform fromPos;
    [Header("终点")]
    [SerializeField]
    Transform toPos;
    [Header("移动时间")]
    [SerializeField]
    float moveTime;
    [Header("移动完成接下一个动画")]
    [SerializeField]
    Animator nextAni;
    [Header("设置动画数值名称")]
    [SerializeField]
    string nextAniValueName;
    [Header("设置动画数值")]
    [SerializeField]
    int nextAniValue;
    public void Move()
    {
        Sequence mQequence = DOTween.Sequence();
        // The target position is read once when Move runs, so later movement of toPos is not
        // followed; OnComplete is attached to the whole sequence.
        mQequence.Append(fromPos.transform.DOMove(toPos.position, moveTime)).OnComplete(() =>
        {
            // Both an animator and a non-empty parameter name are needed; otherwise the move
            // simply ends with no follow-up.
            if (nextAni != null)
            {
                if (!string.IsNullOrEmpty(nextAniValueName))
                {
                    nextAni.SetInteger(nextAniValueName, nextAniValue);
                }
            }
        });
    }
}
