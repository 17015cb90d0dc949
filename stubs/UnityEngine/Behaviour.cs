// Stands in for the Unity 4 engine (UnityEngine.dll): Behaviour, MonoBehaviour, coroutines, Invoke and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && m_gameObject.activeInHierarchy)
                {
                    if (value) mb.DoEnable(); else mb.DoDisable();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        internal void DoAwake()
        {
            if (awoken || destroyed) return;
            awoken = true;
            Engine.Call(this, "Awake");
            if (m_enabled && !destroyed && m_gameObject.activeInHierarchy) DoEnable();
        }
        internal void DoEnable()
        {
            if (onEnabled) return;
            onEnabled = true;
            Engine.Call(this, "OnEnable");
        }
        internal void DoDisable()
        {
            if (!onEnabled) return;
            onEnabled = false;
            Engine.Call(this, "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine;
            try { routine = m.Invoke(this, args) as IEnumerator; }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            if (routine == null) return null;
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Step has no case for this instruction, so in this stub it waits one frame like a null yield,
    /// while Unity resumes the coroutine after the next physics step.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A running coroutine: what it waits for and when it may go on.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, endOfFrame;
        internal int readyFrame;
        internal float readyTime;
        internal object waitFor;

        internal bool Ready(bool endPhase)
        {
            if (endOfFrame != endPhase || Time.frameCount < readyFrame || Time.time < readyTime) return false;
            Coroutine c = waitFor as Coroutine;
            if (c != null) return c.done;
            AsyncOperation a = waitFor as AsyncOperation;
            if (a != null) return a.isDone;
            WWW w = waitFor as WWW;
            if (w != null) return w.isDone;
            return true;
        }

        // Runs one step and reads what the routine yielded.
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || destroyed(owner)) { done = true; return; }
            object y = routine.Current;
            waitFor = null; endOfFrame = false; readyTime = 0f;
            readyFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) { readyTime = Time.time + ((WaitForSeconds)y).seconds; }
            else if (y is WaitForEndOfFrame) { endOfFrame = true; if (Engine.phase == 1) readyFrame = Time.frameCount; }
            else if (y is Coroutine || y is AsyncOperation || y is WWW) { waitFor = y; readyFrame = 0; }
            else if (y is IEnumerator)
            {
                readyFrame = 0;
                waitFor = Engine.StartCoroutine(owner, (IEnumerator)y, null);
            }
        }
        static bool destroyed(MonoBehaviour mb) { return mb == null; }
    }
}
