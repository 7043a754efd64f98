/*
 * Fills a treasure-ship broadcast row from a six-entry content list, copying five entries straight
 * into labels and formatting only the gun level. OnInitView caches the labels under "GameObject"
 * and must run before SetData. ItemLength returns that container's width, or zero when there is no
 * model.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

    public class BroadcastItemTreasureShip : BroadcastItemBase
    {
        private RectTransform _rect;

        private Text _name;

        private Text _scene;

        private Text _gunLevel;

        private Text _fishId;

        private Text _rate;

        private Text _gold;
        protected override void OnInitView()
        {
            base.OnInitView();
            _rect = this._transform.FindChild<RectTransform>("GameObject", false);
            this._name = this._transform.FindChild<Text>("GameObject/Play_name", false);
            this._scene = this._transform.FindChild<Text>("GameObject/scene_id", false);
            this._gunLevel = this._transform.FindChild<Text>("GameObject/gun_level", false);
            this._fishId = this._transform.FindChild<Text>("GameObject/fish_id", false);
            this._rate = this._transform.FindChild<Text>("GameObject/rate", false);
            this._gold = this._transform.FindChild<Text>("GameObject/gold_valu", false);
        }

        public override void SetData(BroadcastModel model)
        {
        base.SetData(model);

        if (_model == null)
            return;

        // A list of any other length returns early and leaves earlier label text in place.
        if (_model.contentList.Count == 6)
        {
            this._name.text = _model.contentList[0];
        }
        else
        {
            return;
        }
        this._scene.text = _model.contentList[1];
        // Entry 2 is the only numeric field; int.Parse throws if it is not an integer, and by then
        // the name and scene labels have already been written.
        this._gunLevel.text = GlobalTool.formateMoney(int.Parse(_model.contentList[2]), GlobalTool.FormateMoneyType.TypeFloatW) + LanguageManager.getValueEx(10200001);
        this._fishId.text = _model.contentList[3];
        this._rate.text = _model.contentList[4];
        this._gold.text = _model.contentList[5];
        }

        public override float ItemLength()
        {
            if (_model == null)
                return 0f;

            return _rect.sizeDelta.x;
        }
    }
