// Stand-in for Unity's Instantiate of a GameObject: a deep copy of the tree and its components' field
// values; references into the copied tree are turned to the copies, the rest are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject original, bool place, Vector3 position, Quaternion rotation, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject clone = CopyObjects(original, null, map, sources);
            clone.name = original.name + "(Clone)";
            if (place)
            {
                clone.transform.localPosition = position;
                clone.transform.localRotation = rotation;
            }
            else
            {
                clone.transform.localPosition = original.transform.position;
                clone.transform.localRotation = original.transform.rotation;
            }
            Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (Component src in sources)
                CopyFields(src, map[src], src.GetType(), map, seen);
            // the copy joins the scene: Awake and OnEnable where active, Start before the first Update
            Join(clone);
            EngineHost.ActiveChanged(clone, true);
            return clone;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.name, true);
            go.tag = src.tag;
            go.layer = src.layer;
            if (!src.activeSelf)
                go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
                go.transform.AttachQuiet(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                Behaviour b = c as Behaviour;
                if (b != null)
                    ((Behaviour)copy).SetEnabledQuiet(b.enabled);
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in src.transform)
                CopyObjects(child.gameObject, go.transform, map, sources);
            return go;
        }

        static void Join(GameObject go)
        {
            go.isAsset = false;
            EngineHost.Register(go);
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform))
                    EngineHost.AttachQuiet(c);
            foreach (Transform child in go.transform)
                Join(child.gameObject);
        }

        // Copies the fields declared below Component; delegates, plain system classes and lists of them
        // are left as the constructor made them (the engine does not keep them either).
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            // Private fields are copied too, whether serialized or not. Unity copies only public
            // fields and those marked SerializeField, so a Unity clone's other private fields keep
            // their initializer values.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !f.FieldType.IsValueType)
                        continue;
                    bool ok;
                    object v = CopyValue(f.GetValue(src), map, seen, out ok);
                    if (ok)
                        f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen, out bool ok)
        {
            ok = true;
            // A null field stays null here. Unity gives a serialized field of a serializable plain
            // class a fresh instance instead.
            if (v == null)
                return null;
            Object uo = v as Object;
            if ((object)uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type type = v.GetType();
            if (type.IsValueType || v is string)
                return v;
            if (v is Delegate)
            {
                ok = false;
                return null;
            }
            object done;
            // A value already copied in this clone is reused, so shared and cyclic references
            // survive. Unity serializes plain classes inline, which gives each field its own copy.
            if (seen.TryGetValue(v, out done))
                return done;
            if (type.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                seen[v] = copy;
                for (int i = 0; i < a.Length && ok; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, seen, out ok), i);
                return ok ? copy : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                seen[v] = list;
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map, seen, out ok));
                    if (!ok)
                        return null;
                }
                return list;
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly;
            if (!serializable || type.Assembly == typeof(object).Assembly || type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                ok = false;
                return null;
            }
            object obj;
            try
            {
                obj = Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                obj = RuntimeHelpers.GetUninitializedObject(type);
            }
            seen[v] = obj;
            CopyFields(v, obj, type, map, seen);
            return obj;
        }
    }
}
