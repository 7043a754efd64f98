/*
 * Shows one line of the cake-dice record list in the QWText found on the same object during
 * OnInitView. Setting text colors its last two characters, position sets the local position, and
 * height gives the preferred text height plus 5 so a caller can stack items.
 */
using UnityEngine;

/// <summary>
/// 博饼记录item.
/// </summary>
public class BoCakeBroadItem:QWMonoBehaviour
{
    private QWText _text;

    public string text
    {
        set
        {
            if (!_text.IsNullOrDestroyed())
            {
                string value1 = value;
                string value2 = string.Empty;
                // Only strings longer than two characters are split; for example "abcde" shows
                // "abc" plus a color-tagged "de", while a two-character string is shown uncolored.
                if (value.Length > 2)
                {
                    value1 = value.Substring(0, value.Length - 2);
                    value2 = value.Substring(value.Length - 2);
                    value2 = string.Format("<color=#f85f43>{0}</color>", value2);
                }

                _text.text = value1 + value2;
            }
        }
    }

    public Vector3 position
    {
        set
        {
            _transform.localPosition = value;
        }
    }

    /// <summary>
    /// 获取文本的高度
    /// </summary>
    public float height
    {
        get
        {
            if (!_text.IsNullOrDestroyed())
            {
                // Five units of padding are added to the preferred height; with no text component
                // the height is 0.
                return _text.preferredHeight + 5;
            }
            return 0;
        }
    }

    protected override void OnInitView()
    {
        base.OnInitView();

        _text = transform.GetComponent<QWText>();
    }
}
