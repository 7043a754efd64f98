// Stand-in for the Unity engine: Animator (keeps its parameters; plays nothing; the current state's normalizedTime
// grows by one per second since the last change of state or parameter), AnimatorStateInfo,
// AnimatorControllerParameter, the legacy Animation, and ParticleSystem (play state only).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;

        public bool IsName(string name) => true;
        public bool IsTag(string tag) => true;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;
        public float speed => 1f;
        public float speedMultiplier => 1f;
        public bool loop => false;
        public int shortNameHash => Animator.StringToHash(m_Name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + (m_Name ?? ""));
        public int tagHash => 0;
    }

    public class Animator : Behaviour, ICloneAware
    {
        // name -> (type, value)
        Dictionary<string, AnimatorControllerParameterType> m_Types = new Dictionary<string, AnimatorControllerParameterType>();
        Dictionary<string, float> m_Values = new Dictionary<string, float>();
        string m_State = "";
        float m_StateStart = float.NaN;

        void ICloneAware.OnCloned()
        {
            m_Types = new Dictionary<string, AnimatorControllerParameterType>(m_Types);
            m_Values = new Dictionary<string, float>(m_Values);
            m_StateStart = float.NaN;
        }

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }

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
        public int GetInteger(string name) => (int)Get(name);
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);
        public float GetFloat(string name) => Get(name);
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 1f);
        public void ResetTrigger(string name) { if (name != null && m_Values.ContainsKey(name)) m_Values[name] = 0f; }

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

        public int parameterCount => m_Types.Count;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (float.IsNaN(m_StateStart)) m_StateStart = Time.time;
            float t = (Time.time - m_StateStart) * speed;
            return new AnimatorStateInfo { m_Name = m_State, m_NormalizedTime = t < 0f ? 0f : t, m_Length = 1f };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default(AnimatorStateInfo);
        public bool IsInTransition(int layerIndex) => false;
        public int layerCount => 1;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State = stateName ?? "";
            Changed();
            if (!float.IsInfinity(normalizedTime)) m_StateStart = Time.time - normalizedTime;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1) => Play(stateName, layer);

        // Nothing is drawn, so stopping only keeps the parameters as they are.
        public void Stop() { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void Rebind() { m_Values.Clear(); m_Types.Clear(); m_State = ""; Changed(); }
        public void Update(float deltaTime) { if (float.IsNaN(m_StateStart)) m_StateStart = Time.time; m_StateStart -= deltaTime; }
    }

    public class Animation : Behaviour
    {
        string m_Playing;

        public bool playAutomatically { get; set; } = true;
        public bool isPlaying => m_Playing != null;

        public bool Play() { m_Playing = ""; return true; }
        public bool Play(string animation) { m_Playing = animation ?? ""; return true; }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public bool IsPlaying(string name) => m_Playing != null && m_Playing == name;
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;
        bool m_Paused;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing && !m_Paused;
        public bool isEmitting => m_Playing && !m_Paused;
        public int particleCount => 0;
        public float time { get; set; }

        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; m_Paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { time += t; }
        public bool IsAlive() => m_Playing;
        public bool IsAlive(bool withChildren) => m_Playing;
    }
}
