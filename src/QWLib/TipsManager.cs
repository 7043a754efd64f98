/*
 * Creates and configures tip UI components. During Init it places one holder object under
 * MainController's global UI transform. Toast and timed tips each add a new "TipsItem" child to
 * that holder on every call. Press tips instead attach to, or reuse, a component on the caller's
 * own transform. Init must run before CreateToast or CreateTimeTip, because _globalRoot stays null
 * until then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QWLib
{
    /// <summary>
    /// 提示管理器
    /// </summary>
    public class TipsManager : ManagerBase<TipsManager, ITipsManager>, ITipsManager
    {
        private Transform _globalRoot;
        public TipsManager() { }

        public override void Init()
        {
            base.Init();
            GameObject go = new GameObject("TipsManager");
            UITools.addChild(MainController.Instance.GlobalUITrans, go);
            _globalRoot = go.transform;
            // As the first sibling, the holder is drawn before the other children of the global UI
            // transform, so tips sit beneath them.
            _globalRoot.SetAsFirstSibling();
        }
        public ITipItem CreateToast(string msg)
        {
            GameObject itemGo = new GameObject("TipsItem");
            UITools.addChild(_globalRoot, itemGo);
            TipItemToast item = itemGo.AddComponent<TipItemToast>();
            // Both pooled-free tip kinds set removeGO before SetMsg, so each new item is flagged
            // for removal along with its own GameObject.
            item.removeGO = true;
            item.SetMsg(msg);
            return item;
        }

        public ITipItem CreateTimeTip(string msg, float time = 3f)
        {
            GameObject itemGo = new GameObject("TipsItem");
            UITools.addChild(_globalRoot, itemGo);
            TipItemTime item = itemGo.AddComponent<TipItemTime>();
            item.removeGO = true;
            // showTime is assigned before SetMsg, so the item already has its duration (default
            // 3f) when the message is applied.
            item.showTime = time;
            item.SetMsg(msg);

            return item;
        }

        public ITipItem CreatePressTip(string msg, Transform transform)
        {
            // IsNullOrDestroyed also catches Unity objects that have been destroyed but are not
            // yet null, so a dead target returns null instead of throwing.
            if (transform.IsNullOrDestroyed()) return null;

            ITipItem tipItem = getTipItem<TipItemDownUp>(transform);
            tipItem.SetMsg(msg);
            return tipItem;
        }

        public ITipItem CreatePressTipCustom(string msg, Transform transform)
        {
            if (transform.IsNullOrDestroyed()) return null;

            ITipItem tipItem = getTipItem<TipItemCustom>(transform);
            tipItem.SetMsg(msg);
            return tipItem;
        }

        /// <summary>
        /// 获取提示项
        /// </summary>
        private T getTipItem<T>(Transform transform) where T : TipItemBase
        {
            T tipItem = transform.gameObject.GetComponent<T>();
            // Repeated calls on the same transform reuse the existing T component rather than
            // stacking new ones, so a later message replaces the earlier one.
            if (tipItem.IsNullOrDestroyed()) tipItem = transform.gameObject.AddComponent<T>();
            return tipItem;
        }
    }
}
