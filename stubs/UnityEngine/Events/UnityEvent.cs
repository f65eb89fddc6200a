// Stand-in for UnityEngine.Events' UnityEvent, UnityEvent<T0> and UnityAction (engine stand-in): persistent calls from prefabs, then runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<KeyValuePair<Object, string>> mCalls = new List<KeyValuePair<Object, string>>();
        internal readonly List<Delegate> mListeners = new List<Delegate>();

        // A call set in a prefab: the public method of that name on target.
        internal void AddPersistentCall(Object target, string method)
        {
            mCalls.Add(new KeyValuePair<Object, string>(target, method));
        }

        // A new event of the same type with the persistent calls' targets remapped; runtime listeners are not kept.
        internal UnityEventBase ClonePersistent(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (KeyValuePair<Object, string> c in mCalls)
                copy.mCalls.Add(new KeyValuePair<Object, string>(remap(c.Key), c.Value));
            return copy;
        }

        public void RemoveAllListeners()
        {
            mListeners.Clear();
        }

        // Persistent calls (before the runtime listeners), skipping destroyed targets; a method taking the event's arguments gets them.
        internal void InvokePersistent(object[] args)
        {
            foreach (KeyValuePair<Object, string> c in mCalls.ToArray())
            {
                if (c.Key == null)
                    continue;
                MethodInfo method = null;
                foreach (MethodInfo m in c.Key.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    int n = m.Name == c.Value ? m.GetParameters().Length : -1;
                    if (n == args.Length || (n == 0 && method == null))
                        method = m;
                }
                if (method == null)
                {
                    Debug.LogWarning("UnityEvent: no method " + c.Value + " on " + c.Key.name);
                    continue;
                }
                try
                {
                    method.Invoke(c.Key, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { mListeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in mListeners.ToArray())
                a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in mListeners.ToArray())
                a(arg0);
        }
    }
}
