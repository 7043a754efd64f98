using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Text that carries links written as &lt;a href=url&gt;label&lt;/a&gt;. A click on the text raises
/// onHrefClick with the link's url; with several links the first one is taken, as the text's
/// glyph layout is not inspected.
/// </summary>
public class QWHreText : QWText, IPointerClickHandler
{
    public class HrefClickEvent : UnityEvent<string> { }

    static readonly Regex s_hrefRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)(</a>)", RegexOptions.Singleline);

    public HrefClickEvent onHrefClick = new HrefClickEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        // Text without a link ignores the click.
        Match match = s_hrefRegex.Match(text ?? string.Empty);
        if (match.Success)
        {
            onHrefClick.Invoke(match.Groups[1].Value);
        }
    }
}
