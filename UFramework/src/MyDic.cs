/*
 * Keeps values of type S reachable by two separate keys, a T key and a W key, held in two
 * dictionaries, plus a list of W keys that GetSortList walks to return the values in list order.
 * Add and Rove are the only members that change which entries exist, and both keep the two maps
 * and the list in step. Lookups return default(S) on a miss instead of throwing.
 */
using System.Collections.Generic;


    public class MyDic<T, W, S>
    {
        private Dictionary<T, S> mTSDic;
        private Dictionary<W, S> mWSDic;
        /// <summary>
        /// W keys in the order GetSortList reports values; only Add and Rove change its membership.
        /// </summary>
        private List<W> mSList;
        private bool SortOrReverse;

        public MyDic(bool IsSort = true)
        {
            mTSDic = new Dictionary<T, S>();
            mWSDic = new Dictionary<W, S>();
            mSList = new List<W>();
            SortOrReverse = IsSort;
        }

        /// <summary>
        /// Both keys are checked before anything is inserted, so a rejected call leaves all three
        /// collections untouched; for example, after Add(1, "a", x), a call to Add(1, "b", y) is
        /// refused because of the T key and y is never stored.
        /// </summary>
        public void Add(T t, W w, S s)
        {
            if (mTSDic.ContainsKey(t))
            {
                MyDebug.LogError("有重复的Key 值->" + t);
                return;
            }
            if (mWSDic.ContainsKey(w))
            {
                MyDebug.LogError("有重复的Key 值->" + w);
                return;
            }
            mTSDic.Add(t, s);
            mWSDic.Add(w, s);
            mSList.Add(w);
            Sort();
        }

        public void Change(T t, W w, S s)
        {
            if (!mTSDic.ContainsKey(t))
            {
                MyDebug.LogError("没有Key 值->" + t);
                return;
            }
            if (!mWSDic.ContainsKey(w))
            {
                MyDebug.LogError("没有Key 值->" + w);
                return;
            }
            mTSDic[t] = s;
            mWSDic[w] = s;
        }

        public void Swap(W w1, W w2)
        {
            if (!mWSDic.ContainsKey(w1))
            {
                MyDebug.LogError("没有目标Key 值->" + w1);
                return;
            }
            if (!mWSDic.ContainsKey(w2))
            {
                MyDebug.LogError("没有目标Key 值->" + w2);
                return;
            }
            S s = mWSDic[w1];
            mWSDic[w1] = mWSDic[w2];
            mWSDic[w2] = s;
        }

        /// <summary>
        /// A missing key returns default(S), which is null for reference types, so a stored default
        /// value looks the same as absence; ContainsT and ContainsW tell them apart.
        /// </summary>
        public S GetValueT(T t)
        {
            if (!mTSDic.ContainsKey(t))
            {
                return default(S);
            }
            return mTSDic[t];
        }

        public S GetValueT(W w)
        {
            if (!mWSDic.ContainsKey(w))
            {
                return default(S);
            }
            return mWSDic[w];
        }

        public bool ContainsT(T t)
        {
            if (mTSDic.ContainsKey(t))
            {
                return true;
            }
            return false;
        }

        public bool ContainsW(W w)
        {
            if (mWSDic.ContainsKey(w))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The W side is found by value rather than by key: the list is scanned for the first W
        /// whose value Equals the T entry's value, and that W is removed from both the map and the
        /// list. If two entries hold equal values, the first one in list order is the one removed.
        /// </summary>
        public void Rove(T t)
        {
            if (!mTSDic.ContainsKey(t))
            {
                MyDebug.LogError("没有当前key 值->" + t);
                return;
            }
            for (int i = 0; i < mSList.Count; i++)
            {
                if (mWSDic[mSList[i]].Equals(mTSDic[t]))
                {
                    mWSDic.Remove(mSList[i]);
                    mSList.RemoveAt(i);
                    break;
                }
            }
            mTSDic.Remove(t);
        }

        public List<S> GetSortList()
        {
            List<S> list = new List<S>();
            for (int i = 0; i < mSList.Count; i++)
            {
                list.Add(mWSDic[mSList[i]]);
            }
            return list;
        }

        /// <summary>
        /// Runs after every Add; with IsSort false the W keys are ordered by their default
        /// comparer, so W must be comparable in that mode.
        /// </summary>
        private void Sort()
        {
            if (SortOrReverse)
            {
                W last = mSList[mSList.Count - 1];
                mSList.RemoveAt(mSList.Count - 1);
                mSList.Insert(0, last);
            }
            else
            {
                mSList.Sort();
            }
        }

        /// <summary>
        /// Counts the T map only; Add and Rove keep it the same size as the W map.
        /// </summary>
        public int Count()
        {
            return mTSDic.Count;
        }
    }
