// Stand-in for the Unity engine: yield instructions, Coroutine and AsyncOperation (the Host's frame loop resumes them).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, On }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_ReadyFrame;
        internal float m_ResumeAt;
        internal object m_WaitOn;
        internal Coroutine m_Child;     // a nested IEnumerator started for this one; stopped with it
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal Action<AsyncOperation> m_Step;     // run by the Host once per frame until the operation is done

        public bool isDone { get { return m_Done; } }
        public bool allowSceneActivation { get; set; } = true;

        internal void Finish()
        {
            if (m_Done) return;
            m_Done = true;
        }
    }
}
