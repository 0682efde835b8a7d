// Stand-in for UnityEngine.Events: delegates and events. A persistent listener (what a scene
// wires in the Inspector) names a target and a method and follows the target into clones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, string method)> persistent = new List<(Object, string)>();
        public void AddPersistentListener(Object target, string method) { persistent.Add((target, method)); }
        public abstract void RemoveAllListeners();
        protected void InvokePersistent(object[] args)
        {
            foreach (var p in persistent)
            {
                if (p.target == null) continue;
                MethodInfo m = p.target.GetType().GetMethod(p.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try { m.Invoke(p.target, m.GetParameters().Length == 0 ? null : args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent) copy.persistent.Add((map.TryGetValue(p.target, out Object t) ? t : p.target, p.method));
            return copy;
        }
        protected static void Run(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public override void RemoveAllListeners() { calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction c in calls.ToArray()) Run(() => c());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public override void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(new object[] { arg });
            foreach (UnityAction<T0> c in calls.ToArray()) Run(() => c(arg));
        }
    }
}
