// Stand-in for Unity's UnityEngine.LayerMask: layer names and bit masks (Unity's built-in layers plus the game's named ones).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;

        // Unity's built-in layers; any other name the game asks for gets the next free user layer (8..31).
        static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };


        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_layers)
            {
                int i = s_layers.IndexOf(layerName);
                if (i >= 0) return i;
                if (s_layers.Count >= 32) return -1;
                s_layers.Add(layerName);
                return s_layers.Count - 1;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }
}
