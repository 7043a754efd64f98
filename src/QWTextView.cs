/*
 * ScrollRect whose content holds a Text found among its children. Assigning text writes the string
 * into that Text and sets the content height to fit it. Vertical scrolling is turned on only when
 * the content is taller than the viewport. At Start the child's existing text is adopted and laid
 * out if it is non-empty.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class QWTextView : ScrollRect
{
    private string _text;
    private float _offsetY;
    private Text _contentText;
    private RectTransform _rectTransform;

    public string text
    {
        get
        {
            return _text;
        }
        set
        {
            _text = value;
            this.autoLayout();
        }
    }

    protected override void Start()
    {
        base.Start();
        _text = Extension.IsNullOrDestroyed(contentText) ? null : contentText.text;
        if (!Extension.IsNullOrEmpty(_text))
        {
            autoLayout();
        }
    }

    private Text contentText
    {
        get
        {
            if (Extension.IsNullOrDestroyed(base.content))
            {
                return null;
            }
            if (Extension.IsNullOrDestroyed(_contentText))
            {
                // Found once and cached. The search runs again only if the cached Text was
                // destroyed.
                _contentText = base.content.transform.GetComponentInChildren<Text>();
            }
            
            if(!Extension.IsNullOrDestroyed(_contentText))
            {
                var rect = _contentText.transform.GetComponent<RectTransform>();
                Vector2 anchor = rect.anchoredPosition;
                // Re-read on every access, so a moved child updates the offset that autoLayout
                // subtracts from the height.
                _offsetY = anchor.y;
            }
            return _contentText;
        }
    }

    private RectTransform rectTransform
    {
        get
        {
            if (Extension.IsNullOrDestroyed(_rectTransform))
            {
                _rectTransform = transform.GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    private void autoLayout()
    {
        if (Extension.IsNullOrDestroyed(contentText))
        {
            return;
        }
        contentText.text = _text;
        if (!Extension.IsNullOrDestroyed(rectTransform))
        {
            Vector2 size = base.content.sizeDelta;
            // Example: preferredHeight 500 with the child at y -20 gives a content height of 520,
            // which leaves room for the child's offset.
            base.content.sizeDelta = new Vector2(size.x, contentText.preferredHeight - _offsetY);

            // Scrolling is disabled when everything fits, so short text cannot be dragged.
            vertical = base.content.sizeDelta.y > base.viewport.rect.height;
        }
    }
}
