// Stand-in for DOTween (Demigiant, DG.Tweening): Tween, Tweener, TweenerCore and Sequence.
// A tween plays from the frame after it is made, captures its start value when it first moves,
// fires OnComplete at its end and is then killed (auto-kill). Tweens placed in a Sequence are
// driven by it. As in DOTween's safe mode, a tween whose target object was destroyed is killed
// without callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;                 // one loop
        internal int loops = 1;                  // -1: endless
        internal LoopType loopType = LoopType.Restart;
        /// <summary>
        /// Tweens start Linear in this stub; DOTween's default ease is OutQuad unless its settings
        /// change it.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal UnityEngine.Object target;
        internal bool active = true;             // false once killed
        internal bool playing = true;
        internal bool complete;
        internal float elapsed;                  // time into the whole tween, all loops
        int _loop;                               // loop the last goto was in

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Moves to a time inside one loop (0..duration).</summary>
        internal abstract void GotoInLoop(float t, bool forward);

        /// <summary>Puts back the start values of what has started, ready to play again.</summary>
        internal abstract void ResetToStart();

        internal abstract bool TargetLost();

        internal virtual void OnLoopRestart() { }

        bool IsForward(int loop)
        {
            return loopType != LoopType.Yoyo || loop % 2 == 0;
        }

        /// <summary>Goes forward to a time into the whole tween, ending each loop it passes.</summary>
        internal void GotoElapsed(float newElapsed)
        {
            elapsed = newElapsed;
            int loop;
            float t;
            if (duration <= 0)
            {
                loop = loops < 0 ? 0 : loops - 1;
                t = 0;
            }
            else
            {
                loop = (int)(newElapsed / duration);
                t = newElapsed - loop * duration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    t = duration;
                }
            }
            while (_loop < loop)
            {
                bool f = IsForward(_loop);
                GotoInLoop(f ? duration : 0, f);
                _loop++;
                if (loopType == LoopType.Restart)
                    OnLoopRestart();
            }
            bool forward = IsForward(loop);
            GotoInLoop(forward ? t : duration - t, forward);
        }

        /// <summary>One frame for a tween that no sequence holds.</summary>
        internal void Advance(float dt)
        {
            if (!active || !playing || complete)
                return;
            if (TargetLost())
            {
                Kill();
                return;
            }
            float full = FullDuration;
            float next = elapsed + dt;
            bool done = next >= full;
            try
            {
                GotoElapsed(done ? full : next);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTWEEN ► the tween's target could not be set and the tween was killed: " + e.Message);
                Kill();
                return;
            }
            if (done)
            {
                complete = true;
                playing = false;
                TweenManager.Fire(onComplete);
                Kill();
            }
        }

        internal void Restart()
        {
            if (!active || parent != null)
                return;
            ResetToStart();
            elapsed = 0;
            _loop = 0;
            complete = false;
            playing = true;
        }

        internal void Kill()
        {
            active = false;
            playing = false;
            TweenManager.Remove(this);
        }

        internal void ResetLoops()
        {
            _loop = 0;
            elapsed = 0;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float position;
            public float length;
            public Tween tween;
            public bool done;
        }

        readonly List<Item> _items = new List<Item>();
        float _lastPosition;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float position, Tween t)
        {
            if (t == null || t.parent != null || !t.active)
                return;
            t.parent = this;
            TweenManager.Remove(t);
            var item = new Item { position = position, length = t.loops < 0 ? t.duration : t.FullDuration, tween = t };
            if (t.loops < 0)
                t.loops = 1;
            // Kept in time order; equal times keep the order they were added in.
            int i = _items.Count;
            while (i > 0 && _items[i - 1].position > position)
                i--;
            _items.Insert(i, item);
            _lastPosition = position;
            duration = Math.Max(duration, position + item.length);
        }

        internal void AddInterval(float interval)
        {
            _lastPosition = duration;
            duration += interval;
        }

        internal void Prepend(float interval)
        {
            foreach (var item in _items)
                item.position += interval;
            _lastPosition += interval;
            duration += interval;
        }

        internal override void GotoInLoop(float t, bool forward)
        {
            if (duration > 0)
                t = duration * TweenManager.Evaluate(ease, t / duration);
            if (forward)
            {
                foreach (var item in _items)
                {
                    if (item.done || t < item.position)
                        continue;
                    float local = Math.Min(t - item.position, item.length);
                    item.tween.GotoElapsed(local);
                    if (local >= item.length)
                    {
                        item.done = true;
                        TweenManager.Fire(item.tween.onComplete);
                    }
                }
            }
            else
            {
                for (int i = _items.Count - 1; i >= 0; i--)
                {
                    var item = _items[i];
                    if (t >= item.position + item.length)
                        continue;
                    item.tween.ResetLoops();
                    item.tween.GotoElapsed(Math.Max(0, Math.Min(t - item.position, item.length)));
                    item.done = false;
                }
            }
        }

        internal override void OnLoopRestart()
        {
            ResetToStart();
        }

        internal override void ResetToStart()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].tween.ResetToStart();
                _items[i].tween.ResetLoops();
                _items[i].done = false;
            }
        }

        internal override bool TargetLost()
        {
            foreach (var item in _items)
            {
                if (!item.done && item.tween.TargetLost())
                    return true;
            }
            return false;
        }
    }
}

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> _getter;
        readonly DOSetter<T1> _setter;
        readonly Func<T1, T2, float, T1> _lerp;
        T2 _endValue;
        T1 _startValue;
        bool _started;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, Func<T1, T2, float, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
        }

        internal override void GotoInLoop(float t, bool forward)
        {
            if (!_started)
            {
                _startValue = _getter();
                _started = true;
            }
            float f = duration > 0 ? TweenManager.Evaluate(ease, t / duration) : 1;
            _setter(_lerp(_startValue, _endValue, f));
        }

        internal override void ResetToStart()
        {
            if (_started && !TargetLost())
                _setter(_startValue);
        }

        internal override bool TargetLost()
        {
            // Unity's null check: true for an object that was destroyed.
            return !ReferenceEquals(target, null) && target == null;
        }
    }
}
