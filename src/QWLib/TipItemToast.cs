/*
 * A toast tip that shows at Start, holds still for one second, then rises 50 units over the next
 * second and removes itself.
 */
using UnityEngine;



 namespace  QWLib
{
    public class TipItemToast : TipItemBase
    {
        private float _waitTime = 1f;	//不动时间
        private float _showTime = 1f;	//移动时间
        private float _moveDist = 50f;	//移动距离

        public bool removeGO;
        private float _startTime;
        private float _startY;

		void Start ()
        {
			Debug.Log(_transform.localScale);
			itemPath = "UIItem/TipsItem";
			Show();
			_startTime = Time.time;
            // The start height is read from the pooled tip, which exists only after Show.
            _startY = _tipObj.transform.localPosition.y;
        }

        void Update()
        {
            float timePast = Time.time - _startTime;

            if (timePast > _waitTime)
            {
                if (timePast <= _waitTime + _showTime)
                {
                    // Progress runs from 0 to 1 over the move phase: 1.5 s after start it is (1.5
                    // - 1) / 1 = 0.5, which lifts the tip 25 units.
                    move((timePast - _waitTime)/_showTime);
                }
                else
                {
                    finish();
                }
            }
        }

        private void move(float percent)
        {
            if (!_tipObj.IsNullOrDestroyed())
            {
                _tipObj.transform.localPosition = new Vector3(_tipObj.transform.localPosition.x, _startY + _moveDist * percent, _tipObj.transform.localPosition.z);
            }
        }

        private void finish()
        {
            Clear();
            // The tip is recycled by Clear in either case; removeGO only decides whether the
            // GameObject or just this component is destroyed.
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
