// Stand-in for Unity's UnityEngine.Hash128: the 128-bit version key of an asset bundle.
using System;

namespace UnityEngine
{
    public struct Hash128 : IEquatable<Hash128>
    {
        private readonly ulong m_U64_0;
        private readonly ulong m_U64_1;

        public Hash128(ulong u64_0, ulong u64_1)
        {
            m_U64_0 = u64_0;
            m_U64_1 = u64_1;
        }

        public bool Equals(Hash128 other)
        {
            return m_U64_0 == other.m_U64_0 && m_U64_1 == other.m_U64_1;
        }

        public override bool Equals(object obj)
        {
            return obj is Hash128 && Equals((Hash128)obj);
        }

        public override int GetHashCode()
        {
            return m_U64_0.GetHashCode() ^ (m_U64_1.GetHashCode() * 31);
        }

        public override string ToString()
        {
            return m_U64_0.ToString("x16") + m_U64_1.ToString("x16");
        }

    }
}
