/*
 * A press-and-hold tip using the custom tips prefab, with a narrower frame than the base tip.
 */
using QWData;
using QWLib;
using UnityEngine;



/// <summary>
/// 按住显示提示
/// </summary>
public class TipItemCustom : TipItemBase
{
    public TipItemCustom() : base()
    {
    }

	void Start ()
    {
        itemPath = "UIItem/TipsItemCustom";
        EventTriggerListener.Get(_gameObject).onUp = (go) => {Hide();};
		EventTriggerListener.Get(_gameObject).onDown = (go) => {Show();};
    }
	
	public override void Show ()
    {
        if(_tipObj.IsNullOrDestroyed())
        {
            createItem();
        }
        // Spaces become commas on the text component only, before measuring, and the stored
        // message is untouched.
        _txtMsg.text = _txtMsg.text.Replace(" ", ",");
        float height = _txtMsg.preferredHeight;
        // The width is capped at 400, half the base tip's limit.
        _textBackTrans.sizeDelta = new Vector2(Mathf.Min(_txtMsg.preferredWidth + 40, 400), height + 20);
        _tipObj.SetActive(true);
    }
}
