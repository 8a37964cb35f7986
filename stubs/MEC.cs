// Replacement for More Effective Coroutines (namespace MEC): coroutines of IEnumerator<float> whose
// yielded values are moments on Timing's clock, stepped once a frame after Update.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal int m_id;
    }

    public static class Timing
    {
        /// <summary>
        /// Yielded, it means the next frame.
        /// </summary>
        public const float WaitForOneFrame = float.NegativeInfinity;

        static readonly List<Routine> s_routines = new List<Routine>();

        static int s_lastId;

        static int s_frame;

        class Routine
        {
            public int m_id;
            public int m_frame;
            public IEnumerator<float> m_coroutine;
        }

        /// <summary>
        /// The clock grows by Time.deltaTime each frame, so it stands while the time scale is 0.
        /// </summary>
        static float Clock
        {
            get { return Time.time; }
        }

        public static float WaitForSeconds(float seconds)
        {
            return Clock + seconds;
        }

        /// <summary>
        /// Runs the coroutine at once up to its first yield; after that it steps once a frame.
        /// </summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            var routine = new Routine { m_id = ++s_lastId, m_frame = s_frame, m_coroutine = coroutine };
            if (coroutine.MoveNext())
            {
                s_routines.Add(routine);
            }
            return new CoroutineHandle { m_id = routine.m_id };
        }

        /// <summary>
        /// Ends the coroutine; a handle that has ended or was never set is ignored.
        /// </summary>
        public static void KillCoroutines(CoroutineHandle handle)
        {
            s_routines.RemoveAll(x => x.m_id == handle.m_id);
        }

        /// <summary>
        /// Called by the engine stand-in once a frame, after Update; a coroutine started this frame
        /// waits for the next.
        /// </summary>
        internal static void Step()
        {
            foreach (Routine routine in s_routines.ToArray())
            {
                if (routine.m_frame != s_frame && Clock >= routine.m_coroutine.Current && s_routines.Contains(routine) && !routine.m_coroutine.MoveNext())
                {
                    s_routines.Remove(routine);
                }
            }
            s_frame++;
        }

        /// <summary>
        /// Ends the coroutine, unrun, once that object is destroyed or not active in the hierarchy.
        /// </summary>
        public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
        {
            while (gameObject != null && gameObject.activeInHierarchy && coroutine.MoveNext())
            {
                yield return coroutine.Current;
            }
        }
    }
}
