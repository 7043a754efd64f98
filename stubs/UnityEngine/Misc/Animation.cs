// Stand-in for the Unity engine: Animator (keeps its parameters; plays nothing; the current state's normalizedTime
// grows by one per second since the last change of a parameter; sends the animation events its view names),
// AnimatorStateInfo, AnimatorControllerParameter, the legacy Animation, and ParticleSystem (plays nothing).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal float m_NormalizedTime;
        public float normalizedTime => m_NormalizedTime;
    }

    public class Animator : Behaviour, ICloneAware
    {
        // name -> (type, value)
        Dictionary<string, AnimatorControllerParameterType> m_Types = new Dictionary<string, AnimatorControllerParameterType>();
        Dictionary<string, float> m_Values = new Dictionary<string, float>();
        float m_StateStart = float.NaN;
        // The view's animation events, "when seconds Method" (Resources.Set): the animation starts when the code sets the
        // parameter `when` on ("open+WinPrize": with WinPrize on too), or, for "Entry", when its object becomes active.
        internal string[] m_Events = new string[0];
        bool m_Playing;
        static readonly List<(Animator animator, float at, string method)> s_Due = new List<(Animator, float, string)>();

        void ICloneAware.OnCloned()
        {
            m_Types = new Dictionary<string, AnimatorControllerParameterType>(m_Types);
            m_Values = new Dictionary<string, float>(m_Values);
            m_StateStart = float.NaN;
            m_Playing = false;
        }

        /// <summary>From the Host when its object's active state may have changed: the entry state plays anew.</summary>
        internal void Activate(bool on)
        {
            if (on == m_Playing) return;
            m_Playing = on;
            if (on) Begin("Entry");
            else s_Due.RemoveAll(d => d.animator == this);
        }

        void Begin(string when)
        {
            if (!isActiveAndEnabled) return;
            foreach (var e in m_Events)
            {
                string[] part = e.Split(' '), names = part[0].Split('+');
                if (names[0] == when && Array.TrueForAll(names, n => n == when || Get(n) != 0f))
                    s_Due.Add((this, Time.time + float.Parse(part[1], CultureInfo.InvariantCulture), part[2]));
            }
        }

        /// <summary>Each frame, from the Host: the events that are due call their method by name, as SendMessage does.</summary>
        internal static void Step()
        {
            foreach (var d in s_Due.ToArray())
            {
                if (d.at > Time.time) continue;
                s_Due.Remove(d);
                if (d.animator && d.animator.isActiveAndEnabled) d.animator.gameObject.SendMessage(d.method, null, SendMessageOptions.RequireReceiver);
            }
        }

        public float speed { get; set; } = 1f;

        void Changed()
        {
            m_StateStart = Time.time;
        }

        void Set(string name, AnimatorControllerParameterType type, float value)
        {
            if (name == null) return;
            m_Types[name] = type;
            bool differs = !m_Values.TryGetValue(name, out float old) || old != value;
            m_Values[name] = value;
            if (differs || type == AnimatorControllerParameterType.Trigger) Changed();
            if (value != 0f) Begin(name);
        }

        float Get(string name) => name != null && m_Values.TryGetValue(name, out float v) ? v : 0f;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        public bool GetBool(string name) => Get(name) != 0f;
        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int, value);
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 1f);

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (var pair in m_Types)
                {
                    float v = m_Values[pair.Key];
                    list.Add(new AnimatorControllerParameter { name = pair.Key, type = pair.Value, defaultBool = v != 0f, defaultInt = (int)v, defaultFloat = v });
                }
                return list.ToArray();
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (float.IsNaN(m_StateStart)) m_StateStart = Time.time;
            float t = (Time.time - m_StateStart) * speed;
            return new AnimatorStateInfo { m_NormalizedTime = t < 0f ? 0f : t };
        }

        // Nothing is drawn, so stopping only keeps the parameters as they are.
        public void Stop() { }
    }

    public class Animation : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play() => Play(true);
        public void Play(bool withChildren) { }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { }
    }
}
