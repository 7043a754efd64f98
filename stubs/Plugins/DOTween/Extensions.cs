// Stand-in for DOTween (Demigiant, DG.Tweening): the settings, control and shortcut extension
// methods the game calls (TweenSettingsExtensions, TweenExtensions, ShortcutExtensions for
// Transform, DOTweenModuleUI for Image).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>true: the tween runs on unscaled time (ignored for tweens inside a Sequence).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.parent == null)
                t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.parent == null)
                t.ease = ease;
            return t;
        }

        /// <summary>loops: how many times the tween plays (-1 endless).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.parent == null)
            {
                t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            s.Prepend(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, it first jumps to its end and fires OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null)
                return;
            if (complete && !t.complete && t.loops >= 0)
            {
                t.GotoElapsed(t.FullDuration);
                t.complete = true;
                TweenManager.Fire(t.onComplete);
            }
            t.Kill();
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            // includeDelay is ignored because tweens in this stub have no delay; in DOTween, false
            // restarts the tween without waiting out its delay.
            if (t != null)
                t.Restart();
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.playing;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.position, v => target.position = v,
                endValue, duration, (a, b, f) => Lerp(a, b, f, snapping));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.position,
                v => { var p = target.position; p.y = v.y; target.position = p; },
                new Vector3(0, endValue, 0), duration, (a, b, f) => Lerp(a, b, f, snapping));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, v => target.localPosition = v,
                endValue, duration, (a, b, f) => Lerp(a, b, f, snapping));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.localPosition,
                v => { var p = target.localPosition; p.x = v.x; target.localPosition = p; },
                new Vector3(endValue, 0, 0), duration, (a, b, f) => Lerp(a, b, f, snapping));
        }

        /// <summary>Turns to the Euler angles the shortest way round on each axis.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.eulerAngles, v => target.eulerAngles = v,
                endValue, duration, (a, b, f) => new Vector3(
                    a.x + DeltaAngle(a.x, b.x) * f, a.y + DeltaAngle(a.y, b.y) * f, a.z + DeltaAngle(a.z, b.z) * f));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make<Vector3, Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v,
                endValue, duration, (a, b, f) => Lerp(a, b, f, false));
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f, bool snapping)
        {
            var v = new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
            if (snapping)
                v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            return v;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }

    /// <summary>The UI module's shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return TweenManager.Make<Color, Color, ColorOptions>(target, () => target.color, c => target.color = c,
                new Color(0, 0, 0, endValue), duration, (a, b, f) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * f));
        }
    }
}
