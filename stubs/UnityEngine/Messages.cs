// Stand-in for Unity's script messages, Invoke and coroutines, called by reflection (private methods too);
// an exception in one call or coroutine step is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float repeat;
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }

        static void CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            foreach (MethodInfo m in ms)
            {
                if (m.GetParameters().Length != 0)
                    continue;
                Call(mb, m, null, true);
                return;
            }
        }

        // Calls a method of the behaviour by name (private ones too) and gives back what it returned.
        internal static object CallMethod(MonoBehaviour mb, string name, object value)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            if (ms.Length == 0)
                return null;
            MethodInfo pick = ms[0];
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
                {
                    pick = m;
                    break;
                }
            }
            return Call(mb, pick, value, false);
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object value, bool runCoroutine)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object arg = value;
                if (arg == null && ps[0].ParameterType.IsValueType)
                    arg = Activator.CreateInstance(ps[0].ParameterType);
                args = new object[] { arg };
            }
            object result = null;
            try
            {
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            if (runCoroutine && result is IEnumerator)
                StartCoroutine(mb, (IEnumerator)result, null);
            return result;
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy || go.isAsset)
                return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                MethodInfo[] ms = Methods(mb.GetType(), name);
                if (ms.Length == 0)
                    continue;
                received = true;
                MethodInfo pick = ms[0];
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == (value == null ? 0 : 1))
                        pick = m;
                Call(mb, pick, value, true);
            }
            return received;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.timeExact + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => (object)i.owner == mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Exists(i => (object)i.owner == mb && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.time > Time.timeExact + 1e-6)
                    continue;
                if (i.repeat < 0f)
                    invokes.Remove(i);
                else
                    i.time += Math.Max(i.repeat, 1e-4f);
                // When the method name isn't found on the behaviour, CallMethod gives null, so
                // this Invoke calls nothing and logs nothing. If the method has only a
                // one-parameter form, it is still called here, with null or the parameter type's
                // default. Unity logs an error in both cases, because Invoke there only calls
                // parameterless methods.
                CallMethod(i.owner, i.method, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = mb;
            co.root = routine;
            co.methodName = methodName;
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            coroutines.RemoveAll(co => (object)co.owner == mb && which(co) && Finish(co));
        }

        static bool Finish(Coroutine co)
        {
            co.done = true;
            return true;
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate)
                return false;
            if (co.waitFrame >= Time.frameCount)
                return false;
            if (w is WaitForSeconds)
                return Time.timeExact + 1e-6 >= co.resumeTime;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is WWW)
                return ((WWW)w).isDone;
            return true;
        }

        static void ResumeCoroutines(Predicate<Coroutine> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co) || !ready(co))
                    continue;
                Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutines.Remove(co);
                    Finish(co);
                    return;
                }
                if (co.done)
                    return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        coroutines.Remove(co);
                        Finish(co);
                        // a coroutine waiting on this one goes on in the same frame
                        foreach (Coroutine parent in coroutines.ToArray())
                            if (parent.waitFor == co && !parent.done)
                                Advance(parent);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.waitFor = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds)
                    co.resumeTime = Time.timeExact + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }
}
