/*
 * Stand-in for NGUI's EventDelegate: a call to a method of a MonoBehaviour, found by name (private
 * methods too), or to a plain callback. Buttons, inputs and tweens keep lists of these and run them
 * when they are clicked, changed or finished.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    /// <summary>
    /// One argument of the called method: the object itself, or its field/property of that name.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter() { }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        public object value
        {
            get
            {
                if (obj == null) return null;
                if (!string.IsNullOrEmpty(this.field))
                {
                    Type type = obj.GetType();
                    FieldInfo fi = type.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (fi != null) return fi.GetValue(obj);
                    PropertyInfo pi = type.GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (pi != null) return pi.GetValue(obj, null);
                }
                return obj;
            }
        }
    }

    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;

    Callback mCachedCallback;
    MethodInfo mMethod;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        Cache();
    }

    /// <summary>
    /// The arguments, one per parameter of the method (sized when the method is found).
    /// </summary>
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null) Cache();
            return mParameters;
        }
    }

    void Cache()
    {
        mMethod = null;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;

        for (Type type = mTarget.GetType(); type != null && mMethod == null; type = type.BaseType)
        {
            mMethod = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public |
                BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        }

        if (mMethod == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return;
        }

        int count = mMethod.GetParameters().Length;
        if (mParameters == null || mParameters.Length != count)
        {
            Parameter[] old = mParameters;
            mParameters = new Parameter[count];
            for (int i = 0; i < count; ++i)
                mParameters[i] = (old != null && i < old.Length && old[i] != null) ? old[i] : new Parameter();
        }
    }

    /// <summary>
    /// Calls the method or the callback. Returns false when there is nothing to call.
    /// </summary>
    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }

        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        if (mMethod == null || mParameters == null) Cache();
        if (mMethod == null) return false;

        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; ++i)
            args[i] = mParameters[i] != null ? mParameters[i].value : null;

        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException ?? e);
        }
        return true;
    }

    /// <summary>
    /// Runs every delegate of the list, in order.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;

        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }
}
