// Stand-in for the More Effective Coroutines library (MovementEffects.Timing): a small scheduler
// that runs IEnumerator<float> coroutines a step a frame, in the engine's game time. A coroutine
// yields the time at which it goes on; WaitForSeconds gives now plus the wait.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MovementEffects
{
    public static class Timing
    {
        class Handle
        {
            public IEnumerator<float> body;
            public string tag;
            public int frame;
        }

        static readonly List<Handle> running = new List<Handle>();

        public static void RunCoroutine(IEnumerator<float> coroutine, string tag = null)
        {
            var handle = new Handle { body = coroutine, tag = tag };
            running.Add(handle);
            Step(handle);
        }

        public static float WaitForSeconds(float waitTime) { return (float)Engine.time + waitTime; }

        public static void KillCoroutines(string tag) { running.RemoveAll(h => h.tag == tag); }

        internal static void Frame()
        {
            foreach (var handle in running.ToList())
                if (running.Contains(handle) && Engine.frameCount > handle.frame && Engine.time >= handle.body.Current) Step(handle);
        }

        static void Step(Handle handle)
        {
            handle.frame = Engine.frameCount;
            if (!handle.body.MoveNext()) running.Remove(handle);
        }
    }
}
