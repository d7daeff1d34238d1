// Stands in for Unity's engine (UnityEngine): what a coroutine yields, written from the project's callers.
// Engine.cs runs the coroutines.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal object m_wait;         // what it waits for: null (next frame), or a yield instruction / coroutine
        internal int m_waitFrame;       // null: runs on after this frame
        internal double m_waitUntil;    // WaitForSeconds: game time to run on
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        internal float m_progress;

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }

        public bool isDone { get { return m_done; } }
        // as Unity: a scene load waiting for allowSceneActivation stays at 0.9
        public float progress { get { return m_progress; } }
        public bool allowSceneActivation { get; set; }
    }
}
