// Stand-in for UnityEngine.Events (Unity can't be had here); only the members src/ calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_PersistentCalls = new List<Delegate>();   // wired in the inspector
        internal List<Delegate> m_Calls = new List<Delegate>();             // AddListener

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        // Stand-in addition: an inspector listener that takes no event argument.
        public void AddPersistentListener(UnityAction call) { AddCall(m_PersistentCalls, call); }

        internal static void AddCall(List<Delegate> list, Delegate d)
        {
            if (d == null) return;
            list.Add(d);
        }

        // Persistent calls first, then runtime calls; a call whose target object was destroyed is skipped (as Unity).
        internal void InvokeCalls(object[] args)
        {
            List<Delegate> calls = new List<Delegate>(m_PersistentCalls);
            calls.AddRange(m_Calls);
            foreach (Delegate c in calls)
            {
                if (c.Target is Object uo && uo == null) continue;
                if (c is UnityAction a) a();
                else Call_(c, args);
            }
        }

        static void Call_(Delegate d, object[] args)
        {
            try { d.DynamicInvoke(args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // For Instantiate: a new event of the same type, with the inspector listeners pointed at remap(target).
        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate c in m_PersistentCalls)
            {
                Delegate d = c;
                object oldTarget = d.Target;
                if (oldTarget != null)
                {
                    object newTarget = remap(oldTarget);
                    if (!ReferenceEquals(newTarget, oldTarget))
                        d = Delegate.CreateDelegate(d.GetType(), newTarget, d.Method);
                }
                copy.m_PersistentCalls.Add(d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(m_Calls, call); }
        public void Invoke() { InvokeCalls(Array.Empty<object>()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(m_Calls, call); }
        public void AddPersistentListener(UnityAction<T0> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0) { InvokeCalls(new object[] { arg0 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(m_Calls, call); }
        public void AddPersistentListener(UnityAction<T0, T1> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeCalls(new object[] { arg0, arg1 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(m_Calls, call); }
        public void AddPersistentListener(UnityAction<T0, T1, T2> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokeCalls(new object[] { arg0, arg1, arg2 }); }
    }
}
