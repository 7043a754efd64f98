/*
 * Turns the buttons inside the list container into a collapsible group. On each button-visibility
 * event, it does one of three things: hides the whole group, docks the single active button into
 * the anchor in place of the default button, or shows the default button, whose click toggles the
 * animator's "show" flag. onAwake must run before the event handlers, because they depend on the
 * buttons, anchor and container it resolves. The group's own red dot mirrors the visible red dots
 * inside the list.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;
using QWLib;

public class ButtonGroup : QWMonoBehaviour
{
    [SerializeField]
    private QWButton defaultButton;
    [SerializeField]
    private Transform anchor;
    [SerializeField]
    private RedDotRecver redDot;
    [SerializeField]
    private Transform container;

    private Animator _animator;
    private List<QWButton> buttons;
    private bool _isShow;

    protected override void onAwake()
    {
        // Each serialized reference left empty in the inspector falls back to a lookup under this
        // object, and the default button's click handler is assigned either way.
        if (defaultButton.IsNullOrDestroyed())
        {
            defaultButton = _transform.FindChild<QWButton>("button");
        }
        defaultButton.onClickFunc = OnClickDefaultButton;
        if (anchor.IsNullOrDestroyed())
        {
            anchor = _transform.FindChild("anchor");
        }
        if (redDot.IsNullOrDestroyed())
        {
            redDot = _gameObject.GetComponent<RedDotRecver>();
        }
        if (container.IsNullOrDestroyed())
        {
            container = _transform.FindChild("list");
        }
        if (buttons.IsNullOrDestroyed())
        {
            // Inactive buttons are included so that buttons hidden at startup are still counted
            // once they become active.
            buttons = new List<QWButton>(container.GetComponentsInChildren<QWButton>(true));
        }

        _animator = _transform.GetComponent<Animator>();

        Register(Event_UI.OnButtonActiveChange, OnButtonActiveChange);
        Register(Event_Commen.updateRedDot, OnUpdateRedDot);
    }

    private void OnClickDefaultButton()
    {
        if (!_animator.IsNullOrDestroyed())
        {
            _isShow = !_isShow;
            _animator.SetBool("show", _isShow);
        }
    }

    private void OnButtonActiveChange(int id, object param)
    {
        QWButton button = param as QWButton;

        // Events about buttons outside this group are ignored, but a null or non-button param
        // still triggers a full refresh.
        if (!button.IsNullOrDestroyed() && !buttons.Contains(button))
        {
            return;
        }

        var otherButtons = buttons.FindAll(x => x.gameObject.activeSelf);

        if (otherButtons.Count == 0)
        {
            _gameObject.SetActive(false);
            return;
        }

        _gameObject.SetActive(true);

        // Returns any button docked in the anchor by an earlier refresh to the list before the
        // layout is rebuilt.
        while (anchor.childCount > 0)
        {
            anchor.GetChild(0).SetParent(container, false);
        }

        if (otherButtons.Count == 1)
        {
            defaultButton.gameObject.SetActive(false);

            RectTransform rect = otherButtons[0].GetComponent<RectTransform>();
            rect.SetParent(anchor, false);
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.one;

            if (!redDot.IsNullOrDestroyed())
            {
                redDot.Show(false);
            }
            return;
        }

        defaultButton.gameObject.SetActive(true);

        // Moves the group's buttons to the end of the container in list order; for example, 5
        // children and 3 buttons give sibling indices 2, 3 and 4.
        int startIndex = container.childCount - buttons.Count;
        for (var i = 0; i < buttons.Count; i++)
        {
            buttons[i].transform.SetSiblingIndex(i + startIndex);
        }
        UpdateRedDot();
    }

    private void OnUpdateRedDot(int id, object param)
    {
        UpdateRedDot();
    }

    private void UpdateRedDot()
    {
        bool result;
        if (redDot.IsNullOrDestroyed())
            return;

        // The search includes inactive objects but only counts red dots whose own object is active
        // and currently showing.
        result = container.GetComponentsInChildren<RedDotRecver>(true).Any(x => x.gameObject.activeSelf && x.isShow);

        redDot.Show(result);
    }
}
