/*
 * Tweens the object to a position set from code and, when the move finishes, fires a trigger on a
 * chosen animator; it can also pass an art-complete signal to other components on the same object.
 */
using UnityEngine;
using DG.Tweening;

public class DoTweenMoveEffect : MonoBehaviour
{
    /// <summary>
    /// Must be assigned by code before ArtPlayMove runs, because it is hidden from the inspector.
    /// </summary>
    [Label("代码设置移动目标位置")]
    [HideInInspector]
    public Vector3 toPos;

    [Label("移动时间")]
    [SerializeField]
    private float moveTime;

    [Label("移动完成接下一个动画")]
    [SerializeField]
    private Animator nextAni;

    [Label("设置动画数值名称")]
    [SerializeField]
    private string nextAniValueName;


    public void ArtPlayMove()
    {
        Sequence seq = DOTween.Sequence();

        // The trigger fires only if both the animator and a non-empty trigger name are set.
        seq.Append(transform.DOMove(toPos, moveTime)).OnComplete(() =>
        {
            if (nextAni != null)
            {
                if (!string.IsNullOrEmpty(nextAniValueName))
                    nextAni.SetTrigger(nextAniValueName);
            }
        });
    }

    public void ArtComplete()
    {
        // DontRequireReceiver keeps SendMessage from erroring when no component defines
        // ReceiveArtComplete.
        transform.SendMessage("ReceiveArtComplete", null, SendMessageOptions.DontRequireReceiver);
    }

}
