// Stand-in for Unity's yield instructions (YieldInstruction, CustomYieldInstruction, WaitForSeconds, ..., Coroutine).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    // Unity's shape: an IEnumerator whose MoveNext() is keepWaiting; the scheduler polls keepWaiting each frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine: yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Coroutine() { }
    }

    // The base shape of AsyncOperation; the loading part (stubs/UnityEngine/Loading) adds isDone/progress and the rest.
    // The coroutine scheduler waits on any yielded object that has a public bool `isDone` (read by reflection)
    // until it is true, so AsyncOperation, AssetBundleRequest and the like need nothing more from the core.
    public partial class AsyncOperation : YieldInstruction { }
}
