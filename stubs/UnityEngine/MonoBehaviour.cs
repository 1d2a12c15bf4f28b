// Stand-in for the Unity engine: MonoBehaviour (messages by reflection, coroutines) and the yield instructions
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started;
    static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    internal static MethodInfo FindMethod(Type type, string name)
    {
        if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
        if (byName.TryGetValue(name, out var m)) return m;
        for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
        return byName[name] = m;
    }

    // calls the method of that name if the script has one; an exception is logged, as Unity does
    internal void Message(string name, object arg = null)
    {
        var m = FindMethod(GetType(), name);
        if (m == null) return;
        object result;
        try
        {
            result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }
        catch (Exception e)
        {
            Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            return;
        }
        if (result is IEnumerator routine) StartCoroutine(routine);
    }

    public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

    public Coroutine StartCoroutine(string methodName)
    {
        var m = FindMethod(GetType(), methodName);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
    }

    public void StopCoroutine(Coroutine c) { if (c != null && c.owner == this) c.Stop(); }
    public void StopCoroutine(IEnumerator routine) => Coroutine.StopWhere(c => c.owner == this && c.root == routine);
    public void StopCoroutine(string methodName) => Coroutine.StopWhere(c => c.owner == this && c.methodName == methodName);
    public void StopAllCoroutines() => Coroutine.StopWhere(c => c.owner == this);
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class Coroutine : YieldInstruction
{
    internal static readonly List<Coroutine> running = new List<Coroutine>();
    internal MonoBehaviour owner;
    internal IEnumerator root;
    internal string methodName;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    long resumeStep;
    float resumeTime;
    Coroutine waitFor;

    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
    {
        if (!owner.gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
        c.stack.Push(routine);
        running.Add(c);
        c.Advance();
        return c;
    }

    internal static void StopWhere(Predicate<Coroutine> match)
    {
        foreach (var c in running.ToArray())
            if (match(c)) c.Stop();
    }

    internal void Stop()
    {
        done = true;
        running.Remove(this);
    }

    // the coroutine phase of a step: resumes every routine whose wait is over
    internal static void RunAll()
    {
        foreach (var c in running.ToArray())
        {
            if (c.done) continue;
            if (c.owner.destroyed) { c.Stop(); continue; }
            if (c.waitFor != null && !c.waitFor.done) continue;
            if (Host.StepIndex < c.resumeStep || Time.time + 1e-4f < c.resumeTime) continue;
            c.waitFor = null;
            c.Advance();
        }
    }

    void Advance()
    {
        while (!done)
        {
            var top = stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Stop(); return; }
            if (done) return;
            if (!more)
            {
                stack.Pop();
                if (stack.Count == 0) { Stop(); return; }
                continue;
            }
            var y = top.Current;
            if (y is IEnumerator nested) { stack.Push(nested); continue; }
            resumeStep = Host.InStep ? Host.StepIndex + 1 : Host.StepIndex;
            resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            waitFor = y as Coroutine;
            return;
        }
    }
}
