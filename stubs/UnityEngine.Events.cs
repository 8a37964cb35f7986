// Stand-in for Unity's UnityEngine.Events: UnityEvent with listeners added, invoked and copied.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        public void Invoke()
        {
            m_listeners.ToList().ForEach(x => x());
        }

        /// <summary>
        /// A copy whose listeners call the mapped targets, as Instantiate re-targets them.
        /// </summary>
        internal UnityEvent Clone(Func<object, object> map)
        {
            var copy = new UnityEvent();
            copy.m_listeners.AddRange(m_listeners.Select(x => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(x.Target), x.Method)));
            return copy;
        }
    }
}
