// Stand-in for Thinksquirrel Software's CameraShake (ThinksquirrelSoftware.Utilities): a component
// on a camera; the static Shake() shakes every enabled one: its local position swings about its
// rest point with a decaying amplitude, then returns to rest.
using System.Collections.Generic;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public int numberOfShakes = 2;
        public float distance = 0.1f;
        public float speed = 50f;
        public float decay = 0.2f;

        static readonly List<CameraShake> _instances = new List<CameraShake>();

        bool _shaking;
        Vector3 _rest;
        float _time;

        public static void Shake()
        {
            foreach (var c in _instances.ToArray())
            {
                if (c != null)
                    c.DoShake();
            }
        }

        void OnEnable()
        {
            if (!_instances.Contains(this))
                _instances.Add(this);
        }

        void OnDisable()
        {
            _instances.Remove(this);
            StopShake();
        }

        void DoShake()
        {
            if (!_shaking)
                _rest = transform.localPosition;
            _shaking = true;
            _time = 0;
        }

        void StopShake()
        {
            if (!_shaking)
                return;
            _shaking = false;
            transform.localPosition = _rest;
        }

        void Update()
        {
            if (!_shaking)
                return;
            _time += Time.deltaTime;
            // One shake is half a swing each way; each one is weaker by decay.
            float perShake = speed > 0 ? 1f / speed * System.MathF.PI : 0;
            float total = perShake * numberOfShakes;
            if (_time >= total || perShake <= 0)
            {
                StopShake();
                return;
            }
            float amplitude = distance * System.MathF.Pow(1f - decay, _time / perShake);
            float offset = amplitude * System.MathF.Sin(_time * speed);
            transform.localPosition = new Vector3(_rest.x + offset, _rest.y + offset, _rest.z);
        }
    }
}
