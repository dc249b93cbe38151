// Stand-in for Unity's coroutines and Invoke (UnityEngine): YieldInstruction, Coroutine, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil/WaitWhile, AsyncOperation, and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.s_Unscaled + time; }
        public override bool keepWaiting => Time.s_Unscaled + 1e-6 < m_Until;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Routine, Operation }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal double m_At;
        internal object m_On;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        internal void Finish()
        {
            progress = 1f; isDone = true;
            var c = m_Completed; m_Completed = null;
            if (c != null) { try { c(this); } catch (Exception e) { Runtime.Report(e); } }
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        sealed class Timer { public MonoBehaviour owner; public string method; public double at; public float rate; public bool dead; }
        static readonly List<Timer> s_Timers = new List<Timer>();

        internal static void Clear() { foreach (var c in s_All) c.m_Done = true; s_All.Clear(); s_Timers.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
            co.m_Stack.Push(routine);
            s_All.Add(co);
            Advance(co);
            return co;
        }

        /// Runs the coroutine until it yields something to wait for (or ends).
        static void Advance(Coroutine co)
        {
            co.m_Wait = Coroutine.Wait.None;
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Finish(co); Runtime.Report(e); return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); ResumeWaiters(co); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case null: co.m_Wait = Coroutine.Wait.Frame; co.m_Frame = Time.frameCount + 1; return;
                    case WaitForSeconds w: co.m_Wait = Coroutine.Wait.Seconds; co.m_At = Time.s_Time + w.m_Seconds; return;
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.Wait.EndOfFrame; return;
                    case Coroutine c: if (c.m_Done) continue; co.m_Wait = Coroutine.Wait.Routine; co.m_On = c; return;
                    case AsyncOperation op: if (op.isDone) continue; co.m_Wait = Coroutine.Wait.Operation; co.m_On = op; return;
                    case IEnumerator e: co.m_Stack.Push(e); continue;
                    default: co.m_Wait = Coroutine.Wait.Frame; co.m_Frame = Time.frameCount + 1; return;
                }
            }
        }

        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); }
        /// A coroutine waiting on one that has just ended goes on at once, in the same frame.
        static void ResumeWaiters(Coroutine done)
        {
            foreach (var w in s_All.ToArray())
                if (!w.m_Done && w.m_Wait == Coroutine.Wait.Routine && w.m_On == done)
                { if (Dead(w)) Stop(w); else Advance(w); }
        }
        internal static void Stop(Coroutine co) { Finish(co); s_All.Remove(co); }
        internal static void StopWhere(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_All.ToArray()) if (c.m_Owner == (object)owner && match(c)) Stop(c);
        }
        internal static void StopAll(MonoBehaviour owner) => StopWhere(owner, c => true);

        static bool Dead(Coroutine co) => co.m_Done || co.m_Owner.m_Destroyed || co.m_Owner.m_GameObject == null || !co.m_Owner.m_GameObject.activeInHierarchy;

        internal static void RunFrame()
        {
            foreach (var co in s_All.ToArray())
            {
                if (co.m_Done) continue;
                if (Dead(co)) { Stop(co); continue; }
                bool ready = co.m_Wait switch
                {
                    Coroutine.Wait.Frame => Time.frameCount >= co.m_Frame,
                    Coroutine.Wait.Seconds => Time.s_Time + 1e-6 >= co.m_At,
                    Coroutine.Wait.Routine => ((Coroutine)co.m_On).m_Done,
                    Coroutine.Wait.Operation => ((AsyncOperation)co.m_On).isDone,
                    _ => false,
                };
                if (ready) Advance(co);
            }
            s_All.RemoveAll(c => c.m_Done);

            foreach (var t in s_Timers.ToArray())
            {
                if (t.dead) continue;
                if (t.owner.m_Destroyed) { t.dead = true; continue; }
                if (Time.s_Time + 1e-6 < t.at) continue;
                if (t.rate > 0f) t.at += t.rate; else t.dead = true;
                if (!Messages.Send(t.owner, t.method)) Debug.LogError($"Trying to Invoke method: {t.owner.GetType().Name}.{t.method} couldn't be called.");
            }
            s_Timers.RemoveAll(t => t.dead);
        }

        internal static void RunEndOfFrame()
        {
            foreach (var co in s_All.ToArray())
            {
                if (co.m_Done || co.m_Wait != Coroutine.Wait.EndOfFrame) continue;
                if (Dead(co)) { Stop(co); continue; }
                Advance(co);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => s_Timers.Add(new Timer { owner = owner, method = method, at = Time.s_Time + Math.Max(0f, time), rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (var t in s_Timers) if (t.owner == (object)owner && (method == null || t.method == method)) t.dead = true;
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (var t in s_Timers) if (!t.dead && t.owner == (object)owner && (method == null || t.method == method)) return true;
            return false;
        }
    }
}
