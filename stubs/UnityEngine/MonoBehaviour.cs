// Stands in for UnityEngine.MonoBehaviour (Invoke, coroutines), UnityEngine.Coroutine and UnityEngine.WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            var method = EngineLoop.FindMethod(GetType(), methodName);
            if (method == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else EngineLoop.timers.Add(new EngineLoop.Timer { owner = this, name = methodName, due = EngineLoop.now + time, action = () => EngineLoop.Call(this, method) });
        }

        public void CancelInvoke() { EngineLoop.timers.RemoveAll(t => t.owner == this); }
        public void CancelInvoke(string methodName) { EngineLoop.timers.RemoveAll(t => t.owner == this && t.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this };
            coroutine.stack.Push(routine);
            EngineLoop.routines.Add(coroutine);
            EngineLoop.Run(this, coroutine.Step);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineLoop.routines) if (c.owner == this) c.done = true;
            EngineLoop.routines.RemoveAll(c => c.owner == this);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double wakeAt;
        internal int wakeFrame;
        internal Coroutine waitFor;
        internal bool done;

        internal bool Due { get { return !done && Time.frameCount >= wakeFrame && EngineLoop.now >= wakeAt - 1e-5 && (waitFor == null || waitFor.done); } }

        // Runs the routine up to its next yield: null waits a frame, WaitForSeconds waits game time,
        // a nested IEnumerator runs inside, a Coroutine is waited for.
        internal void Step()
        {
            waitFor = null;
            wakeFrame = Time.frameCount + 1;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { done = true; throw; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) wakeAt = EngineLoop.now + wait.seconds;
                // Any other yielded value just waits a frame here, while Unity holds a coroutine
                // on an AsyncOperation until it is done.
                waitFor = top.Current as Coroutine;
                return;
            }
        }
    }
}
