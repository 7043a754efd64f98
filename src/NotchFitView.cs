/********************************************************************
	created:	2022/09/13 11:22
	file name:	NotchFitView.cs	
	
	purpose:	只有继承NotchFitView的组件，才可 被NotchFit
*********************************************************************/

using UnityEngine;
using UnityEngine.UI;
using QWLib;

/// <summary>
/// Moves a UI element out of notch, home-indicator or round-screen areas, using offsets set in the
/// inspector. At view initialisation it records the element's original anchored position and then
/// applies one shift chosen by notchFitPos. The device checks come from GlobalTool.
/// </summary>
public class NotchFitView : QWMonoBehaviour {

    /// <summary>
    /// For Left, Right, Top or Bottom, the element is moved by the matching notchFit value. For
    /// All, all four values become insets of a stretched rect.
    /// </summary>
    [SerializeField]
    private emNotchFitPos notchFitPos = emNotchFitPos.Top;

    [SerializeField]
    private float notchFitL = 0f;
    [SerializeField]
    private float notchFitR = 0f;
    [SerializeField]
    private float notchFitT = 0f;
    [SerializeField]
    private float notchFitB = 0f;

    private RectTransform _rectTransform;
    private Vector2 _defaultAnchoredPos;

    protected override void OnInitView() {
        base.OnInitView();

        _rectTransform = _transform.GetComponent<RectTransform>();
        // Without a RectTransform there is nothing to move, so the fitting step is skipped.
        if (_rectTransform.IsNullOrDestroyed())
            return;

        if (notchFitPos == emNotchFitPos.Left
            || notchFitPos == emNotchFitPos.Right
            || notchFitPos == emNotchFitPos.Top
            || notchFitPos == emNotchFitPos.Bottom) {
            // Recording the base position lets NotchFit compute from the original each time, so
            // offsets don't accumulate. The All mode does not need it because it sets absolute
            // offsets.
            _defaultAnchoredPos = _rectTransform.anchoredPosition;
        }

        NotchFit();
    }

    private void NotchFit() {
        if (GlobalTool.IsNotchScreen()) {
            if (notchFitPos == emNotchFitPos.Left) {
                // The element moves inward: Left adds L to x, Right subtracts R from x, and Top
                // subtracts T from y.
                _rectTransform.anchoredPosition = new Vector2(_defaultAnchoredPos.x + notchFitL, _defaultAnchoredPos.y);
            } else if (notchFitPos == emNotchFitPos.Right) {
                _rectTransform.anchoredPosition = new Vector2(_defaultAnchoredPos.x - notchFitR, _defaultAnchoredPos.y);
            } else if (notchFitPos == emNotchFitPos.Top) {
                _rectTransform.anchoredPosition = new Vector2(_defaultAnchoredPos.x, _defaultAnchoredPos.y - notchFitT);
            }
        }

        if (GlobalTool.HasHomeIndicator()) {
            // This is a separate check from the notch test, so Bottom reacts only to a home
            // indicator and moves up by B.
            if (notchFitPos == emNotchFitPos.Bottom) {
                _rectTransform.anchoredPosition = new Vector2(_defaultAnchoredPos.x, _defaultAnchoredPos.y + notchFitB);
            }
        }

        if (GlobalTool.IsCycleScreen()) {
            if (notchFitPos == emNotchFitPos.All) {
                // offsetMin and offsetMax are measured from the anchors, so positive L/B and
                // negated R/T shrink the rect inward on every side.
                _rectTransform.offsetMin = new Vector2(notchFitL, notchFitB);
                _rectTransform.offsetMax = new Vector2(-notchFitR, -notchFitT);
            }
        }
    }

}
