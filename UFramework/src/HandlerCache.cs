/*
 * Pools reusable Handler objects per HandlerType behind a lazily created singleton. The
 * constructor fills one queue for each type from REQ_CONNECT up to the one before END, 20 handlers
 * each. GetHandler takes one out or builds a new one, and RecycleHandler puts it back after use.
 * Getting, recycling and counting share one lock, so different threads can draw and return
 * handlers.
 */
using System.Collections.Generic;

public class HandlerCache {



    /// <summary>
    /// Dictionary comparer that compares the enum values directly and hashes each one as its int
    /// value.
    /// </summary>
    public class HandlerTypeCompare : IEqualityComparer<HandlerCache.HandlerType>
    {
        public bool Equals(HandlerCache.HandlerType x, HandlerCache.HandlerType y)
        {
            return x == y;
        }

        public int GetHashCode(HandlerCache.HandlerType obj)
        {
            return (int)obj;
        }
    }
    public enum HandlerType
    {
        REQ_CONNECT = 1,
        REQ_SEND = 2,
        REQ_CLOSE = 3,
        REQ_RECEIVE = 4,

        END,

    };
    Dictionary<HandlerType, Queue<Handler>> mDic_Handler;
    object m_syncObj;
    public static HandlerCache m_instance = null;
    private static readonly object s_instanceLock = new object();
    private HandlerCache(int size)
    {
        m_syncObj = new object();
        mDic_Handler = new Dictionary<HandlerType, Queue<Handler>>(new HandlerTypeCompare());
        // Iterates the int values 1 through 4, so a new type must sit before END and have a case
        // in _CreateHandler.
        for (int i = (int)HandlerType.REQ_CONNECT; i < (int)HandlerType.END; ++i)
        {
            HandlerType type = (HandlerType)i;
            Queue<Handler> queue = new Queue<Handler>();
            for (int j = 0; j < size; ++j)
            {
                queue.Enqueue(_CreateHandler(type));
            }

            mDic_Handler.Add(type, queue);
        }
    }

    public static HandlerCache GetInstance()
    {
        lock (s_instanceLock)
        {
            if (m_instance == null)
            {
                m_instance = new HandlerCache(20);
            }
            return m_instance;
        }
    }

    private Handler _CreateHandler(HandlerType type)
    {
        switch (type)
        {
            case HandlerType.REQ_CONNECT:
                return new ReqConnectToServerHandler();
            case HandlerType.REQ_SEND:
                return new ReqSendToServerHandler();
            case HandlerType.REQ_CLOSE:
                return new ReqCloseSocketHandler();
            case HandlerType.REQ_RECEIVE:
                return new ReqReceiveDataHandler();
        }

        // Types without a case, END included, give null.
        return null;
    }

    public Handler GetHandler(HandlerType type)
    {
        lock (m_syncObj)
        {

            Queue<Handler> queue = null;
            if (mDic_Handler.TryGetValue(type, out queue) && queue != null)
            {
                try
                {
                    // An empty queue makes Dequeue throw InvalidOperationException, which is
                    // caught so a fresh handler is created. Recycling those extras lets the queue
                    // grow past 20.
                    return queue.Dequeue();
                }
                catch (System.InvalidOperationException )
                {

                }
            }
            return _CreateHandler(type);
        }
    }


    public void RecycleHandler(HandlerType type, Handler handler)
    {
        lock (m_syncObj)
        {

            Queue<Handler> queue = null;
            if (mDic_Handler.TryGetValue(type, out queue) && queue != null)
            {
                ++temp;
                queue.Enqueue(handler);
            }
        }
    }

    /// <summary>
    /// Drops the queues themselves. Afterwards GetHandler always creates new handlers,
    /// RecycleHandler discards what it is given, and GetCount returns -100.
    /// </summary>
    public void Clear()
    {
        lock (m_syncObj)
        {
            Dictionary<HandlerType, Queue<Handler>>.Enumerator enumerator = mDic_Handler.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.Clear();
            }
            mDic_Handler.Clear();
        }
    }

    /// <summary>
    /// -100 marks a type with no queue, distinct from an empty queue's 0.
    /// </summary>
    public int GetCount(HandlerType type)
    {
        lock (m_syncObj)
        {

            Queue<Handler> queue = null;
            if (mDic_Handler.TryGetValue(type, out queue) && queue != null)
            {
                return queue.Count;
            }
        }

        return -100;
    }
    long temp = 1;
}
