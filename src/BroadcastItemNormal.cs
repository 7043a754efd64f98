/*
 * Shows a broadcast as one plain text label and sizes the item by measuring that text with
 * GlobalTool.lengthOfText, returning zero width until a model is set.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BroadcastItemNormal : BroadcastItemBase
{
    private Text _text;
    protected override void OnInitView()
    {
        base.OnInitView();
        this._text = this._transform.FindChild<Text>("Text", false);
    }

    public override void SetData(BroadcastModel model)
    {
        base.SetData(model);
        if (_model == null)
            return;
        this._text.text = _model.content;
    }

    public override float ItemLength()
    {
        if (_model == null)
            return 0f;

        return GlobalTool.lengthOfText(_text, _model.content);
    }
}
