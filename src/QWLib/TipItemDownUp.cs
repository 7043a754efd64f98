/*
 * A tip that shows while this object is pressed and hides on release, using the standard tips
 * prefab. The handlers are hooked in Start, after itemPath is set.
 */
using QWLib;
using UnityEngine;



 namespace  QWLib
{
	/// <summary>
	/// 按压显示提示
	/// </summary>
    public class TipItemDownUp : TipItemBase
    {
        public TipItemDownUp() : base()
        {
        }
		
		void Start ()
        {
            itemPath = "UIItem/TipsItem";
            EventTriggerListener.Get(_gameObject).onUp = (go) => {Hide();};
			EventTriggerListener.Get(_gameObject).onDown = (go) => {Show();};
        }
    }
}
