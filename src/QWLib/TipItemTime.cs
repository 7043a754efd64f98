/*
 * A tip that shows as soon as it starts and is cleared after showTime seconds.
 */
using QWLib;
using UnityEngine;
using DG.Tweening;
using Beebyte.Obfuscator;



 namespace  QWLib
{
	/// <summary>
	/// 显示固定时间提醒
	/// </summary>
    public class TipItemTime : TipItemBase
    {
		public float showTime;
        public bool removeGO;
        void Start ()
        {
            itemPath = "UIItem/TipsItem";
			Show();
            Invoke("finish", showTime);
        }

        /// <summary>
        /// Called by name through Invoke. It recycles the tip, then destroys the whole GameObject
        /// if removeGO is set, or only this component otherwise.
        /// </summary>
        [SkipRename]
        private void finish()
        {
            Clear();
            if (removeGO)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
