/*
 * Fills a four-field card broadcast entry from its model's contentList and reports its width,
 * which callers can use to lay entries out.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BroadcastItemCardFish : BroadcastItemBase
{
    // 用于计算整个物体的大小
    private RectTransform _rect;
    //玩家昵称
    private Text _name;
    //房间号
    private Text _scene;
    //牌型
    private Text _cardType;
    //奖金
    private Text _gold;

    protected override void OnInitView()
    {
        base.OnInitView();

        // All five lookups share the "GameObject" parent path, and the sizing rect is that parent
        // itself.
        _rect = _transform.FindChild<RectTransform>("GameObject", false);
        _name = _transform.FindChild<Text>("GameObject/Play_name", false);
        _scene = _transform.FindChild<Text>("GameObject/scene_id", false);
        _cardType = _transform.FindChild<Text>("GameObject/card_type", false);
        _gold = _transform.FindChild<Text>("GameObject/gold_valu", false);
    }

    public override void SetData(BroadcastModel model)
    {
        base.SetData(model);

        if (_model.IsNullOrDestroyed())
        {
            return;
        }
        // Entries are read by position as name, scene, card type and gold; any other count leaves
        // the previous texts unchanged.
        if (_model.contentList.Count != 4)
        {
            return;
        }
        _name.text = _model.contentList[0];
        _scene.text = _model.contentList[1];
        _cardType.text = _model.contentList[2];
        _gold.text = _model.contentList[3];
    }

    public override float ItemLength()
    {
        if (_model.IsNullOrDestroyed())
        {
            return 0.0f;
        }
        // Width is the horizontal sizeDelta of the "GameObject" child, not a length measured from
        // the texts.
        return _rect.sizeDelta.x;
    }
}
