/*
 * Fills a scrolling broadcast row that announces a player's catch, turning a six-entry content
 * list into labels. OnInitView looks up the label components under the "GameObject" child once,
 * and SetData must run after it. SetData reads player name, room id, gun level, fish type id and
 * gold by position, and resolves the room and fish ids through DictManager tables and language
 * keys. ItemLength reports the row width from the container's rect.
 */
using QWData;
using LanvoVex;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

    public class BroadcastItemFishing : BroadcastItemBase
    {
        private RectTransform _rect;
        private Text _vip;

        private Text _name;
        //捕获地点
        private Text _scene;
        //倍率
        private Text _gunLevel;

        private Text _fishId;

        private Text _gold;
        protected override void OnInitView()
        {
            base.OnInitView();

            // All labels sit under this container, whose width ItemLength returns.
            _rect = this._transform.FindChild<RectTransform>("GameObject", false);
            this._vip = this._transform.FindChild<Text>("GameObject/VIP", false);
            this._name = this._transform.FindChild<Text>("GameObject/Play_name", false);
            this._scene = this._transform.FindChild<Text>("GameObject/scene_id", false);
            this._gunLevel = this._transform.FindChild<Text>("GameObject/gun_level", false);
            this._fishId = this._transform.FindChild<Text>("GameObject/fish_id", false);
            this._gold = this._transform.FindChild<Text>("GameObject/gold_valu", false);
        }


        public override void SetData(BroadcastModel model)
        {
            base.SetData(model);

            if (_model == null)
                return;

            // Any count other than exactly six returns early and leaves every label holding
            // whatever the previous SetData wrote.
            if (_model.contentList.Count == 6)
            {
                this._vip.text = LanguageManager.getValueEx(2041) + _model.contentList[0];
            }
            else
            {
                return;
            }
            this._vip.text = string.Empty;

            //player name
            this._name.text = _model.contentList[1];

            // uint.Parse throws on a non-numeric entry, so entries 2 and 4 must be plain unsigned
            // integers; an unknown room id only yields an empty scene label.
            var roomInfo = DictManager.Instance.getConfigById<tdictroom>(
                                  tdictroom.ItemDefine.ROOM_ID,
                                  uint.Parse(_model.contentList[2]));

            //scene name
            this._scene.text = (roomInfo != null) ? LanguageManager.getValueEx(roomInfo.ROOM_NAME_KEY) : string.Empty;

            // Entry 3 is parsed as an int, formatted by formateMoney in its TypeFloatW style, and
            // then followed by the text for language key 10200001.
            this._gunLevel.text = GlobalTool.formateMoney(int.Parse(_model.contentList[3]), GlobalTool.FormateMoneyType.TypeFloatW) + LanguageManager.getValueEx(10200001);

            //fish type
            var dictFish = DictManager.Instance.getConfigById<tDictFish>(
                                                       tDictFish.ItemDefine.FishTypeID, uint.Parse(_model.contentList[4]));
            string itemFishName;
            if (dictFish != null)
            {
                itemFishName = dictFish.Name;
            }
            else
            {
                itemFishName = string.Empty;
            }

            if (dictFish != null)
            {
                // For fish types 135 and 138 the table name is replaced by a language string, but
                // only when the "UIType" config value, which defaults to 1, is 2.
                if (dictFish.FishTypeID == 135)
                {
                    if (ManagerBase<ConfigManager, IConfigManager>.Instance.getInt("UIType", 1) == 2)
                    {
                        itemFishName = LanguageManager.getValueEx(140839);
                    }
                }
                else if (dictFish.FishTypeID == 138)
                {
                    if (ManagerBase<ConfigManager, IConfigManager>.Instance.getInt("UIType", 1) == 2)
                    {
                        itemFishName = LanguageManager.getValueEx(191026001);
                    }
                }
            }

            //fish_name
            this._fishId.text = itemFishName;

            //gold
            this._gold.text = _model.contentList[5];
        }

        public override float ItemLength()
        {
            if (_model == null)
                return 0f;

            // Returns the container's sizeDelta width as laid out, not a measurement of the label
            // text.
            return _rect.sizeDelta.x;
        }
    }
