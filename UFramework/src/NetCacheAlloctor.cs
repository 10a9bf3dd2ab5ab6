/*
 * Pool of byte arrays for the network threads. Arrays come in size classes, minSize doubled for
 * each of levelCount classes; Alloc hands out an array of the smallest class that holds the length
 * asked for (so it may be longer), reusing a freed one when there is one. Free takes an array back
 * into its class, keeping at most maxFree per class; arrays longer than the largest class are made
 * to measure and not kept. FreeAll drops every kept array. The pools are shared between threads,
 * so every call takes the lock.
 */
using System.Collections.Generic;

public class NetCacheAlloctor
{
    private int m_minSize;
    private int m_maxFree;
    private Stack<byte[]>[] m_free;

    public void Init(int minSize, int initCount, int maxFree, int levelCount)
    {
        lock (this)
        {
            m_minSize = minSize;
            m_maxFree = maxFree;
            m_free = new Stack<byte[]>[levelCount];
            for (int i = 0; i < levelCount; i++)
                m_free[i] = new Stack<byte[]>();
            for (int i = 0; i < initCount; i++)
                m_free[0].Push(new byte[minSize]);
        }
    }

    public byte[] Alloc(int len)
    {
        lock (this)
        {
            int level = LevelOf(len);
            if (level < 0)
                return new byte[len];
            if (m_free[level].Count > 0)
                return m_free[level].Pop();
            return new byte[m_minSize << level];
        }
    }

    public void Free(byte[] buf)
    {
        lock (this)
        {
            int level = LevelOf(buf.Length);
            if (level >= 0 && buf.Length == m_minSize << level && m_free[level].Count < m_maxFree)
                m_free[level].Push(buf);
        }
    }

    public void FreeAll()
    {
        lock (this)
        {
            for (int i = 0; i < m_free.Length; i++)
                m_free[i].Clear();
        }
    }

    private int LevelOf(int len)
    {
        for (int i = 0; i < m_free.Length; i++)
        {
            if (len <= m_minSize << i)
                return i;
        }
        return -1;
    }
}
