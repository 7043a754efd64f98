/*
 * Component on a UI object that displays a pooled red-dot prefab for one type and group. On Start
 * it pulls any state RedDotManager already holds; afterwards the manager pushes updates through
 * Show. Show builds the dot lazily with CreateDot, which parents it under a RedDotTrans target if
 * the object has one, otherwise anchors it at the top-right corner offset by pos. onDestroy hands
 * the dot back to the pool.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace QWLib
{
    /// <summary>
    /// 红点接收者
    /// </summary>
    public class RedDotRecver : QWMonoBehaviour,IRedDotRecver
    {
        /// <summary>
        /// 红点类型
        /// </summary>
        public int dotType { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool isShow { get; set; }

        /// <summary>
        /// 红点所属大类
        /// </summary>
        public RedDotGroup group { get; set; }


        /// <summary>
        /// 相对于父node的位置
        /// </summary>
        public Vector2 pos;

        private static string _prefabPath = "UIItem/RedDot";

        /// <summary>
        /// 红点对象
        /// </summary>
        private GameObject _redDotObj;

        /// <summary>
        /// 文本
        /// </summary>
        private Text _textNumber;

        /// <summary>
        /// 矩形
        /// </summary>
        private RectTransform _rectTrans;

        public RectTransform DotTrans
        {
            get { return _rectTrans; }
        }

        private void Start()
        {
            // Catches up on state stored before this component existed; with no stored item the
            // dot is not created yet.
            RedDotItem item = RedDotManager.Instance.GetDataItem(dotType,group);
            if (item == null)
            {
                return;
            }
            Show(item.show, item.number);
        }

        public void Show(bool show,int count = 0)
        {
            isShow = show;
            count = 0;
            // The dot is built on the first Show; if the pool returns nothing, Show exits without
            // activating anything, though isShow is already updated.
            if (Extension.IsNullOrDestroyed(_redDotObj))
            {
                CreateDot();
                if (Extension.IsNullOrDestroyed(_redDotObj))
                {
                    return;
                }
                // The text child is looked up once, right after creation.
                _textNumber = _redDotObj.transform.FindChild<Text>("Text");
            }

            _redDotObj.SetActive(show);
            if (_textNumber != null)
            {
                if (count != 0)
                {
                    _textNumber.text = count.ToString();
                }
                else
                {
                    _textNumber.text = string.Empty;
                }
            }
        }

        private void CreateDot()
        {
            _redDotObj = PoolManager.Instance.getGameObject(_prefabPath);
            if (_redDotObj == null)
            {
                return;
            }

            // When a RedDotTrans target exists, the dot is placed there and the method returns
            // before anchoring, so _rectTrans stays unset and pos is not applied.
            RedDotTrans trans = _gameObject.GetComponent<RedDotTrans>();
            if (!trans.IsNullOrDestroyed() && !trans.redDotTrans.IsNullOrDestroyed())
            {
                UITools.addChild(trans.redDotTrans, _redDotObj, true);
                return;
            }

            UITools.addChild(_transform, _redDotObj, true);
            _redDotObj.transform.SetAsLastSibling();

            //获取recttransform

            _rectTrans =  _redDotObj.GetComponent<RectTransform>();
            if (_rectTrans == null)
            {
                _rectTrans = _redDotObj.AddComponent<RectTransform>();
            }
            // With both anchors at (1,1), pos is measured from the parent's top-right corner; for
            // example (-10,-10) centers the dot 10 units left of and below it.
            _rectTrans.anchoredPosition = pos;

            // 父根节点设置为右上
            _rectTrans.anchorMax = Vector2.one;
            _rectTrans.anchorMin = Vector2.one;

            //红点对象计算自己的锚点 
            _rectTrans.pivot = new Vector2(0.5f,0.5f);
        }

        protected override void onDestroy()
        {
            base.onDestroy();

            // The dot is recycled only if a pool instance already exists.
            if (MonoManagerBase<PoolManager, IPoolManager>.IsCreatedInstance())
            {
                PoolManager.Instance.recycle(_redDotObj);
            }
        }
    }
}
