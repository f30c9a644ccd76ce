// Stand-in for Unity's MonoBehaviour and coroutines: messages found by reflection, StartCoroutine/StopCoroutine, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The most derived method of that name with at most one parameter, any visibility.</summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message if the script has it (the argument is dropped for a method without one).</summary>
        internal object Send(string name, object arg = null)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        static readonly HashSet<string> logged = new HashSet<string>();

        /// <summary>As Unity, a script's exception is logged (each one once, as a collapsed console) and the game goes on.</summary>
        internal static void LogException(Exception e)
        {
            string where = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System."));
            if (logged.Add(e.GetType().Name + e.Message + where)) Simulation.Print(e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static void ClearLog() { logged.Clear(); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return Begin((IEnumerator)Send(methodName, value), methodName);
        }

        /// <summary>Runs to the first yield now; as Unity, nothing starts on an inactive object.</summary>
        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null || !owner.activeInHierarchy) return null;
            var c = new Coroutine(this, routine, methodName);
            Simulation.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }

        /// <summary>Stops the coroutine running that very enumerator (a new one stops nothing, as in Unity).</summary>
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }

        public void StopAllCoroutines() { Stop(c => true); }

        void Stop(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in Simulation.coroutines)
                if (ReferenceEquals(c.owner, this) && match(c)) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine; yielding it waits until it ends. It ends with its script or object.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        object current;
        double resumeAt;
        int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal void Advance()
        {
            if (done) return;
            if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
            lastFrame = Simulation.frame;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { done = true; MonoBehaviour.LogException(e); return; }
            if (!more) { done = true; return; }
            current = routine.Current;
            if (current is WaitForSeconds w) resumeAt = Simulation.gameTime + w.seconds;
        }

        /// <summary>Whether it resumes in the end-of-frame pass, or else in the frame's coroutine pass.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (endOfFrame || current is WaitForEndOfFrame) return endOfFrame && current is WaitForEndOfFrame;
            if (lastFrame == Simulation.frame) return false;
            if (current is WaitForSeconds) return Simulation.gameTime + 1e-5 >= resumeAt;
            if (current is Coroutine c) return c.done;
            return true;
        }
    }
}
