// Stand-in for DOTween (Demigiant, DG.Tweening): the entry points, delegates, enums and the
// manager that moves every active tween once per frame from a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public static class DOTween
    {
        /// <summary>Ease given to new tweeners, as DOTween's default settings.</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Make<float, float, FloatOptions>(null, getter, setter, endValue, duration,
                (a, b, f) => a + (b - a) * f);
        }
    }

    /// <summary>Keeps the running tweens and advances them from DOTweenComponent.Update.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenComponent _driver;
        static bool _hadDriver;

        internal static TweenerCore<T1, T2, TOptions> Make<T1, T2, TOptions>(UnityEngine.Object target, DOGetter<T1> getter,
            DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp) where TOptions : struct
        {
            var t = new TweenerCore<T1, T2, TOptions>(getter, setter, endValue, lerp);
            t.target = target;
            t.duration = duration < 0 ? 0 : duration;
            t.ease = DOTween.defaultEaseType;
            Add(t);
            return t;
        }

        internal static void Add(Tween t)
        {
            EnsureDriver();
            _tweens.Add(t);
        }

        static void EnsureDriver()
        {
            if (_driver != null)
                return;
            // The driver is gone only when the world was torn down: tweens from then are dropped.
            if (_hadDriver)
            {
                foreach (var t in _tweens)
                    t.active = t.playing = false;
                _tweens.Clear();
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _driver = go.AddComponent<DOTweenComponent>();
            _hadDriver = true;
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            // A snapshot: callbacks may start new tweens, which first move on the next frame.
            var running = _tweens.ToArray();
            foreach (var t in running)
            {
                if (t.active && t.parent == null)
                    t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
            _tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                // As DOTween's safe mode: a failing callback is reported and the other tweens go on.
                Debug.LogWarning("DOTWEEN ► An error inside a tween callback was taken care of: " + e);
            }
        }

        internal static float Evaluate(Ease ease, float f)
        {
            if (f <= 0) return 0;
            if (f >= 1) return 1;
            switch (ease)
            {
                case Ease.OutQuad: return -f * (f - 2);
                default: return f;
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden component whose Update moves the tweens.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
}
