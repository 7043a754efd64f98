// Stand-in for the Unity engine: Animator (keeps its parameters; plays nothing; the current state's normalizedTime
// grows by one per second since the last change of a parameter), AnimatorStateInfo,
// AnimatorControllerParameter, the legacy Animation, and ParticleSystem (plays nothing).
using System.Collections.Generic;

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

        void ICloneAware.OnCloned()
        {
            m_Types = new Dictionary<string, AnimatorControllerParameterType>(m_Types);
            m_Values = new Dictionary<string, float>(m_Values);
            m_StateStart = float.NaN;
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
