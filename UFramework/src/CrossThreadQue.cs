/*
 * Shares MessageNet objects between threads through a BlockingQueue. peek and get test for empty
 * first and then take the item under a second lock, so an item removed in between still yields
 * null. destroy only clears, so the queue stays usable.
 */
using Assets.Scripts.Net;

public class CrossThreadQue
{

    public CrossThreadQue()
    {
        mQueue = new BlockingQueue<MessageNet>();
    }

    public MessageNet peek()
    {
       
        if (mQueue != null && !mQueue.empty())
        {
            return mQueue.peek();
        }
      
        return null;
    }

    public void Pop()
    {
        mQueue.pop();
    }

    public MessageNet get()
    {
      
        if (mQueue != null && !mQueue.empty())
        {
            return mQueue.get();
        }
        return null;
    }

    public void push(MessageNet rMsg)
    {
        mQueue.add(rMsg);
    }
	
	public void destroy()
	{
		if(mQueue != null)
		{
			mQueue.clear();
		}
	}
	
	internal int length()
	{
		if(mQueue != null)
		{
			return mQueue.size();
		}
		return 0;
	}
	
    protected BlockingQueue<MessageNet> mQueue;
}
