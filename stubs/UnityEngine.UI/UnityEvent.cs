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
        // A call: the delegate, and for an inspector call with a fixed argument, that argument.
        internal sealed class Call
        {
            public Delegate target;
            public bool hasArgument;
            public object argument;
        }

        internal List<Call> m_PersistentCalls = new List<Call>();   // wired in the inspector
        internal List<Call> m_Calls = new List<Call>();             // AddListener

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        // Stand-in addition: an inspector listener that takes no event argument.
        public void AddPersistentListener(UnityAction call) { AddCall(m_PersistentCalls, call); }

        // Stand-in addition: an inspector listener called with a fixed argument (Unity's static parameter).
        public void AddPersistentListener<TArg>(UnityAction<TArg> call, TArg argument)
        {
            m_PersistentCalls.Add(new Call { target = call, hasArgument = true, argument = argument });
        }

        internal static void AddCall(List<Call> list, Delegate d)
        {
            if (d == null) return;
            list.Add(new Call { target = d });
        }

        internal void RemoveCall(Delegate d)
        {
            m_Calls.RemoveAll(c => c.target.Equals(d));
        }

        // Persistent calls first, then runtime calls; a call whose target object was destroyed is skipped (as Unity).
        internal void InvokeCalls(object[] args)
        {
            List<Call> calls = new List<Call>(m_PersistentCalls);
            calls.AddRange(m_Calls);
            foreach (Call c in calls)
            {
                object t = c.target.Target;
                if (t is Object uo && uo == null) continue;
                if (c.hasArgument) Call_(c.target, new object[] { c.argument });
                else if (c.target is UnityAction a) a();
                else Call_(c.target, args);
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
            foreach (Call c in m_PersistentCalls)
            {
                Delegate d = c.target;
                object oldTarget = d.Target;
                if (oldTarget != null)
                {
                    object newTarget = remap(oldTarget);
                    if (!ReferenceEquals(newTarget, oldTarget))
                        d = Delegate.CreateDelegate(d.GetType(), newTarget, d.Method);
                }
                copy.m_PersistentCalls.Add(new Call { target = d, hasArgument = c.hasArgument, argument = c.argument });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(m_Calls, call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokeCalls(Array.Empty<object>()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(m_Calls, call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void AddPersistentListener(UnityAction<T0> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0) { InvokeCalls(new object[] { arg0 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(m_Calls, call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
        public void AddPersistentListener(UnityAction<T0, T1> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeCalls(new object[] { arg0, arg1 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(m_Calls, call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
        public void AddPersistentListener(UnityAction<T0, T1, T2> call) { AddCall(m_PersistentCalls, call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokeCalls(new object[] { arg0, arg1, arg2 }); }
    }
}
