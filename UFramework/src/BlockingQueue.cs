/*
 * FIFO over a List in which every operation takes one private lock; it never waits, and peek and
 * get return null when empty.
 */
using System.Collections.Generic;
using System;

public class BlockingQueue<TVal> where TVal : class
{
	public BlockingQueue ()
	{
		mSyncObj = new object ();
		mQueue = new List<TVal> ();
	}
	
	public void add (TVal val)
	{
		lock (this.mSyncObj) {
			this.mQueue.Add (val);
		}
	}
	
	public TVal peek ()
	{
		lock (this.mSyncObj) {
			TVal val = null;
			if (mQueue.Count > 0) {
				val = this.mQueue [0];
			}
			return val;
		}
	}
	
	/// <summary>
	/// pop and get both remove index 0, which shifts the rest of the list each time.
	/// </summary>
	public void pop()
	{
        lock (this.mSyncObj)
        {
            if (mQueue.Count > 0)
            {
                this.mQueue.RemoveAt(0);
            }
        }
	}
	
	public TVal get()
	{
        lock (this.mSyncObj)
        {
            TVal val = null;
            if (mQueue.Count > 0)
            {
                val = this.mQueue[0];
                this.mQueue.RemoveAt(0);
            }
            return val;
        }
	}
	
	public void clear()
	{
		lock (mSyncObj)
		{
			mQueue.Clear();
		}
	}

	/// <summary>
	/// Removes up to len items and runs action on each while holding the lock. get re-enters the
	/// same monitor, which C# lock allows, so no add from another thread interleaves. With len 5
	/// and 3 queued, three actions run.
	/// </summary>
	public void runAction(int len, Action<TVal> action)
	{
		lock (mSyncObj)
		{
			int l = Math.Min (len,mQueue.Count);
			for (int i=0; i<l; i++)
			{
				TVal v = get();
				if (v != null)
				{
					action(v);
				}
			}
		}
	}
	
	public bool empty ()
	{
        lock (this.mSyncObj)
        {
            return this.mQueue.Count <= 0;
        }
	}
	
	public int size ()
	{
        lock (this.mSyncObj)
        {
            return this.mQueue.Count;
        }
	}
	
	private object mSyncObj;
	private List<TVal> mQueue;
}
