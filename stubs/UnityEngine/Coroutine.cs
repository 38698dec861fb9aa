// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime.
// A coroutine's first step runs at StartCoroutine; later steps run after Update, never in the frame
// of the previous step; one that waits on a nested coroutine goes on as soon as that one ends.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unity's WaitForSecondsRealtime is a CustomYieldInstruction and so an IEnumerator; here it is
    /// a plain class that only Coroutine.Step recognises.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int frame;
        double until = double.MinValue;
        bool real;
        Coroutine wait, parent;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            Host.routines.Add(c);
            c.Step();
            return c;
        }

        internal bool Ready
        {
            get
            {
                if (done || Time.frameCount <= frame) return false;
                if (wait != null) return wait.done;
                return (real ? Time.real : Time.t) + 1e-6 >= until;
            }
        }

        internal void Step()
        {
            object cur;
            try
            {
                if (!routine.MoveNext()) { Finish(); return; }
                cur = routine.Current;
            }
            catch (Exception e)
            {
                Host.Fail(e, owner.GetType().Name + " coroutine");
                Finish();
                return;
            }
            frame = Time.frameCount;
            wait = null;
            until = double.MinValue;
            real = false;
            if (cur is WaitForSeconds w) until = Time.t + w.seconds;
            else if (cur is WaitForSecondsRealtime r) { real = true; until = Time.real + r.waitTime; }
            else if (cur is IEnumerator e) cur = Start(owner, e);
            if (cur is Coroutine c) { wait = c; c.parent = this; }
        }

        void Finish()
        {
            done = true;
            Host.routines.Remove(this);
            if (parent != null && !parent.done && parent.wait == this && Host.routines.Contains(parent)) parent.Step();
        }
    }
}
