// Stand-in for the Unity engine: events whose listeners a scene binds to its scripts' methods.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        // A copy for a clone: a listener on an object of the cloned tree calls that object's clone.
        internal UnityEventBase Clone(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(d => d.Target is Object o && map.ContainsKey(o) ? Delegate.CreateDelegate(d.GetType(), map[o], d.Method) : d).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(c => ((UnityAction)c)());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate c in calls.ToList())
            {
                if (c is UnityAction<T0> withArgument)
                {
                    withArgument(arg0);
                }
                else
                {
                    ((UnityAction)c)();
                }
            }
        }
    }
}
