/*
 * Base for tip pop-ups: SetMsg stores the text, and Show lazily takes the itemPath prefab from the
 * PoolManager pool, parents it here, finds its Frame background and tipInfo text, and sizes the
 * frame to the text. Subclasses must set itemPath before the first Show. Hide only deactivates the
 * object. Clear, run on Awake and on destroy, recycles it to the pool and drops the cached
 * references, so the next Show builds it again.
 */
using DG.Tweening;
using FishStructs;
using System;
using System.Linq;
using UnityEngine;



 namespace  QWLib
{
    public class TipItemBase : QWMonoBehaviour, ITipItem
    {
        protected string itemPath;
        protected GameObject _tipObj;

        /// <summary>
        /// The message is kept separately so that text set before the tip exists is applied in
        /// createItem.
        /// </summary>
        private string _strMsg;
        protected QWText _txtMsg;
        protected RectTransform _textBackTrans;
        protected RectTransform _textTrans;

		protected float _width;
        protected float _height;
		
		private void Awake ()
        {
            Clear();
        }

        public void SetMsg(string msg)
        {
            _strMsg = msg;
            // Before the first Show the text component has not been found yet, so only the stored
            // string changes.
            if (!_txtMsg.IsNullOrDestroyed())
            {
                _txtMsg.text = msg;
            }

        }



        /// <summary>
        /// 计算tip的长宽
        /// </summary>
        protected void calSize()
		{
            if (_tipObj.IsNullOrDestroyed())
            {
                return;
            }

            _width = 0;
            _height = 0;

            var tempList = _strMsg.Split('\n');
            _txtMsg.text = _strMsg;

            //计算宽度
            for(int j = 0; j < tempList.Length; j++)
            {
                float totalWidth = 0;

                int strLen = tempList[j].Length;
                for (int i = 0; i < strLen; ++i)
                {
                    CharacterInfo info;
                    if (!_txtMsg.font.GetCharacterInfo(tempList[j][i], out info, _txtMsg.fontSize))
                    {
                        // A glyph missing from the font counts as fontSize + 2 wide.
                        totalWidth += _txtMsg.fontSize + 2;
                        continue;
                    }
					
                    totalWidth += info.advance;
                }

                if (totalWidth > _width)
                {
                    _width = totalWidth;
                }
            }
			
			_width += 20;

            //计算高度, 根据行数得到
            _height = tempList.Length * (_txtMsg.fontSize + _txtMsg.lineSpacing + 4) + 20;
        }

        /// <summary>
        /// 清理成员
        /// </summary>
        protected void Clear()
        {
            if(!_tipObj.IsNullOrDestroyed() && MonoManagerBase<PoolManager, IPoolManager>.IsCreatedInstance())
            {
                MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(_tipObj, 0f);
            }
			
            _tipObj = null;
            _txtMsg = null;
            _textBackTrans = null;
            _textTrans = null;
        }
		
		public virtual void Show ()
        {
            if (_tipObj.IsNullOrDestroyed())
            {
                createItem();
            }

            float height = _txtMsg.preferredHeight;

            // The frame gets 40 units of horizontal and 20 of vertical padding around the text,
            // with its width capped at 800.
            _textBackTrans.sizeDelta = new Vector2(Mathf.Min(_txtMsg.preferredWidth + 40, 800), height + 20);
            _tipObj.SetActive(true);
        }
		
        public void Hide()
        {
            if (!_tipObj.IsNullOrDestroyed())
            { 
                _tipObj.SetActive(false);
            }
        }

        protected void createItem()
        {
            _tipObj = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(itemPath, 20u);
            UITools.addChild(_transform, _tipObj, true);

            _textBackTrans = UITools.findChild<RectTransform>(_tipObj.transform, "Frame", false);
            _txtMsg = UITools.findChild<QWText>(_textBackTrans, "tipInfo", false);
            _textTrans = _txtMsg.GetComponent<RectTransform>();
            _txtMsg.text = _strMsg;
        }
		
		protected override void onDestroy()
        {
            base.onDestroy();
            Clear();
        }
    }
}
