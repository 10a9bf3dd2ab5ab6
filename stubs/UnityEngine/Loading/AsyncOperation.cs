// Stand-in for Unity's UnityEngine.AsyncOperation: work (a scene load, a web request, an asset load) that ends on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AsyncOperation
    {
        // Operations not yet done, advanced once a frame by LoadingLoop.
        static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();

        bool m_isDone;
        // The frame count of LoadingLoop when the operation began: it ends no sooner than the next frame.
        int m_startTick;
        Action m_onDone;

        internal AsyncOperation() { }

        // Starts the operation; onDone runs on the frame it ends (before isDone turns true).
        internal AsyncOperation(Action onDone) : this()
        {
            Begin(onDone);
        }

        public bool isDone { get { return m_isDone; } }

        public float progress { get { return m_isDone ? 1f : 0f; } }

        internal void Begin(Action onDone)
        {
            m_onDone = onDone;
            m_startTick = LoadingLoop.Tick;
            LoadingLoop.EnsureRunning();
            s_pending.Add(this);
        }

        // Whether the work behind the operation has ended (a web request's task, say); plain operations end at once.
        internal virtual bool IsWorkFinished() { return true; }

        // Called once a frame by LoadingLoop: ends each operation begun on an earlier frame whose work is over.
        internal static void UpdatePending()
        {
            if (s_pending.Count == 0) return;
            AsyncOperation[] ops = s_pending.ToArray();
            foreach (AsyncOperation op in ops)
            {
                if (op.m_startTick >= LoadingLoop.Tick - 1 || !op.IsWorkFinished()) continue;
                s_pending.Remove(op);
                try
                {
                    if (op.m_onDone != null) op.m_onDone();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                op.m_isDone = true;
            }
        }
    }
}
