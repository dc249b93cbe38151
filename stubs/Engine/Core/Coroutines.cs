// Stand-in for Unity's coroutines and Invoke (UnityEngine): YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation, and their scheduler.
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

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Operation }
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal double m_At;
        internal AsyncOperation m_On;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// Finish sets progress to 1 and isDone to true whatever allowSceneActivation holds; in
        /// Unity, a scene load with allowSceneActivation false stops at 0.9 progress and keeps
        /// isDone false.
        /// </summary>
        internal void Finish() { progress = 1f; isDone = true; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        sealed class Timer { public MonoBehaviour owner; public string method; public double at; public bool dead; }
        static readonly List<Timer> s_Timers = new List<Timer>();

        internal static void Clear() { foreach (var c in s_All) c.m_Done = true; s_All.Clear(); s_Timers.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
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
                catch (Exception e) { Finish(co); Debug.LogException(e); return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.m_Wait = Coroutine.Wait.Seconds; co.m_At = Time.s_Time + w.m_Seconds; return;
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.Wait.EndOfFrame; return;
                    case AsyncOperation op: if (op.isDone) continue; co.m_Wait = Coroutine.Wait.Operation; co.m_On = op; return;
                    case IEnumerator e: co.m_Stack.Push(e); continue;
                    default: co.m_Wait = Coroutine.Wait.Frame; co.m_Frame = Time.frameCount + 1; return;   // null and anything else: next frame
                }
            }
        }

        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); }
        internal static void Stop(Coroutine co) { Finish(co); s_All.Remove(co); }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in s_All.ToArray()) if (c.m_Owner == (object)owner) Stop(c);
        }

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
                    Coroutine.Wait.Operation => co.m_On.isDone,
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
                t.dead = true;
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

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
            => s_Timers.Add(new Timer { owner = owner, method = method, at = Time.s_Time + Math.Max(0f, time) });
    }
}
