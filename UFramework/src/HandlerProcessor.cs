/*
 * Runs submitted Handler objects one at a time on a single dedicated thread. submit enqueues under
 * a lock on the queue; the loop takes one item under that lock, runs it outside the lock and hands
 * it back to HandlerCache. With nothing queued, the loop calls OnBeforeThreadIdle and sleeps 10
 * ms. stop ends the loop, joins the thread and can drain what is left on the caller's thread.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class HandlerProcessor
{
    protected Queue<Handler> m_queue;
    protected string m_name;
    protected bool m_running;
    protected Thread m_thread;
    public HandlerProcessor(string name)
    {
        m_queue = new Queue<Handler>();
        m_name = name;
        m_thread = new Thread(new ParameterizedThreadStart(threadMain));
    }

    /// <summary>
    /// An exception from Action is logged and the loop continues, but that handler is not recycled.
    /// </summary>
    protected virtual void threadMain(System.Object obj)
    {
        while (m_running)
        {
            Handler handler = null;

            lock(m_queue)
            {
                if(m_queue.Count > 0)
                {
                    handler = m_queue.Dequeue();
                }
            }
            try
            {
                if(handler != null)
                {
                    handler.Action();
                    HandlerCache.GetInstance().RecycleHandler(handler.GetHandlerType(), handler);
                }
                else
                {
                OnBeforeThreadIdle();
                Thread.Sleep(10);
                }
            }
            catch(System.Exception ex)
            {
                MyDebug.LogError(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Hook for subclasses, called on the worker thread before each 10 ms idle sleep.
    /// </summary>
    protected virtual void OnBeforeThreadIdle()
    {

    }

    public void start()
    {
        if(m_running)
        {
            return;
        }
        m_running = true;
        m_thread.Start();
    }

    long count = 0;
    /// <summary>
    /// Handlers submitted before start or after stop are dropped without being run.
    /// </summary>
    public void submit(Handler handler)
    {
        if (m_running)
        {
            lock (m_queue)
            {
                
                ++count;
                m_queue.Enqueue(handler);
            }
        }
    }

    /// <summary>
    /// With Iswait true, the remaining handlers run synchronously after the join; with false, they
    /// stay queued.
    /// </summary>
    public void stop(bool Iswait)
    {
        if (m_running)
        {
            m_running = false;
            m_thread.Join();
        }
        if(Iswait)
        {
            while (true)
            {
                try
                {
                    if (m_queue.Count > 0)
                    {
                        Handler handler = m_queue.Dequeue();
                        handler.Action();
                        HandlerCache.GetInstance().RecycleHandler(handler.GetHandlerType(), handler);
                    }
                    else
                        break;
                }
			    catch(System.Exception e)
			    {
				    Debug.LogError(e.ToString());
			    }
		    }
        }
    }
    
    public bool running()
    {
        return m_running;
    }
}
