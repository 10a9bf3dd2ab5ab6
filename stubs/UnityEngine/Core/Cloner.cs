// Stand-in for Unity's Object.Instantiate: a deep copy of a whole hierarchy whose serialized fields point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNullOrDestroyed(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                // This makes a shallow copy of every field, serialized or not, so reference fields
                // share their targets with the original, unlike Unity, which copies only an
                // asset's serialized data.
                Object copy = (Object)s_memberwiseClone.Invoke(original, null);
                copy.ResetIdentity();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyStructure(srcGo, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            root.name = srcGo.name + "(Clone)";

            Transform rt = root.m_transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent != null && worldSpace)
            {
                rt.position = srcGo.m_transform.position;
                rt.rotation = srcGo.m_transform.rotation;
            }

            // Register the copied behaviours; those now active get Awake then OnEnable, as a fresh scene object does.
            foreach (KeyValuePair<Component, Component> p in pairs) PlayerLoop.ComponentAdded(p.Value);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CopyStructure(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            if (src.m_transform is RectTransform) dst.ReplaceTransform(new RectTransform());
            dst.m_activeSelf = src.m_activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            Transform st = src.m_transform, dt = dst.m_transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            RectTransform srt = st as RectTransform, drt = dt as RectTransform;
            if (srt != null)
            {
                drt.anchorMin = srt.anchorMin; drt.anchorMax = srt.anchorMax; drt.pivot = srt.pivot; drt.sizeDelta = srt.sizeDelta;
            }
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour sb = c as Behaviour;
                if (sb != null) ((Behaviour)copy).SetEnabledSilently(sb.enabled);
                dst.AttachComponent(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform ch in st.m_children)
            {
                GameObject childCopy = CopyStructure(ch.gameObject, map, pairs);
                childCopy.m_transform.m_parent = dt;
                dt.m_children.Add(childCopy.m_transform);
            }
            return dst;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Unity copies a script's serialized fields (public or [SerializeField], not [NonSerialized]);
        // for the engine's own components every field is its state and is copied.
        static bool IsCopied(FieldInfo f, bool engine)
        {
            if (f.IsStatic) return false;
            if (engine) return true;
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsCopied(f, engine)) continue;
                    object v = CopyValue(f.GetValue(src), f.FieldType, map, engine);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        // The copy of one field value; Skip leaves the field of the new object as its constructor made it.
        static object CopyValue(object v, Type declared, Dictionary<object, object> map, bool engine)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Delegate) return Skip;
            object done;
            // A plain object reached from two fields gets one shared copy here; Unity's default
            // serializer gives each field its own copy.
            if (map.TryGetValue(v, out done)) return done;

            Array arr = v as Array;
            if (arr != null)
            {
                Type et = t.GetElementType();
                if (typeof(Delegate).IsAssignableFrom(et)) return Skip;
                Array a = Array.CreateInstance(et, arr.Length);
                map[v] = a;
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = CopyValue(arr.GetValue(i), et, map, engine);
                    a.SetValue(e == Skip ? null : e, i);
                }
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                if (typeof(Delegate).IsAssignableFrom(et)) return Skip;
                IList l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (object e in (IList)v)
                {
                    object c = CopyValue(e, et, map, engine);
                    l.Add(c == Skip ? null : c);
                }
                return l;
            }
            if (engine && v is IDictionary && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                map[v] = d;
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    object val = CopyValue(e.Value, typeof(object), map, engine);
                    d[CopyValue(e.Key, typeof(object), map, engine)] = val == Skip ? e.Value : val;
                }
                return d;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t))
            {
                if (v is IEnumerable && !IsEngineType(t)) return Skip;
                object copy;
                try { copy = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
                map[v] = copy;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    bool eng = IsEngineType(bt);
                    foreach (FieldInfo f in bt.GetFields(Fields))
                    {
                        if (!IsCopied(f, eng)) continue;
                        object fv = CopyValue(f.GetValue(v), f.FieldType, map, eng);
                        if (fv != Skip) f.SetValue(copy, fv);
                    }
                }
                return copy;
            }
            return Skip;
        }
    }
}
