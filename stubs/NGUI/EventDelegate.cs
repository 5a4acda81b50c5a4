// Stand-in for NGUI (outside library): EventDelegate, the callback entry NGUI keeps in lists
// such as UIButton.onClick and UITweener.onFinished. It calls either a C# callback or a method
// named on a MonoBehaviour (found by reflection, public or private).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    /// <summary>Removed from its list after it has run once (by EventDelegate.Execute).</summary>
    public bool oneShot;

    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    /// <summary>True when there is something left to call (a destroyed target is nothing).</summary>
    public bool isValid
    {
        get
        {
            if (mCallback != null)
            {
                UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
                return (object)owner == null || owner != null;
            }
            return mTarget != null && !string.IsNullOrEmpty(mMethodName);
        }
    }

    public void Set(Callback call)
    {
        Clear();
        mCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        Clear();
        mTarget = target;
        mMethodName = methodName;
    }

    public void Clear()
    {
        mTarget = null;
        mMethodName = null;
        mCallback = null;
    }

    /// <summary>Runs the callback or the named method. False when there was nothing to call.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            if (!isValid) return false;
            MonoBehaviour owner = mCallback.Target as MonoBehaviour;
            if ((object)owner != null && (object)mTarget != null && !ReferenceEquals(owner, mTarget))
            {
                // A copy made by Instantiate points at the copied behaviour: call the method there.
                if (mTarget == null) return false;
                InvokeOn(mCallback.Method, mTarget);
                return true;
            }
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
            return false;
        }
        InvokeOn(method, mTarget);
        return true;
    }

    static void InvokeOn(MethodInfo method, object target)
    {
        ParameterInfo[] ps = method.GetParameters();
        // Each argument gets its declared default value, or null where there is none, and the
        // delegate holds no parameter list of its own; NGUI's EventDelegate instead keeps
        // parameters set on the delegate and passes their values to the called method.
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
        }
    }

    static MethodInfo FindMethod(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        MethodInfo best = null;
        for (Type t = type; t != null && best == null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != name) continue;
                bool callable = true;
                foreach (ParameterInfo p in m.GetParameters())
                    if (!p.IsOptional) { callable = false; break; }
                if (!callable) continue;
                if (best == null || m.GetParameters().Length < best.GetParameters().Length) best = m;
            }
        }
        return best;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback)
        {
            Callback cb = (Callback)obj;
            if (mCallback != null) return mCallback.Equals(cb);
            return cb.Target as MonoBehaviour == mTarget && cb.Method.Name == mMethodName;
        }
        EventDelegate other = obj as EventDelegate;
        if (other != null)
        {
            if (ReferenceEquals(this, other)) return true;
            if (mCallback != null || other.mCallback != null)
                return mCallback != null && other.mCallback != null && mCallback.Equals(other.mCallback);
            return mTarget == other.mTarget && mMethodName == other.mMethodName;
        }
        return false;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        if (mCallback != null) return mMethodName;
        return "[delegate]";
    }

    // ---- list helpers ----

    /// <summary>Runs every entry of the list in order; one-shot entries are removed after running.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del == null) continue;
            del.Execute();
            // The callback may have changed the list.
            if (i >= list.Count) break;
            if (!ReferenceEquals(list[i], del))
            {
                int at = list.IndexOf(del);
                if (at < 0) { i--; continue; }
                i = at;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                i--;
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate existing in list)
            if (existing != null && existing.Equals(callback)) return existing;
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }
}
