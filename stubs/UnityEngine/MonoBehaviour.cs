// Plain Unity engine stand-in for this project: MonoBehaviour, coroutines and script method calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs coroutines by stepping their IEnumerator. Coroutine keeps a static list of started
	/// routines with their wait state, and Script finds lifecycle and message methods by name
	/// through cached reflection and starts a returned IEnumerator as a coroutine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Script.Find(GetType(), methodName, value != null ? 1 : 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = Script.Invoke(this, m, value) as IEnumerator;
			return e != null ? Coroutine.Start(this, e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.method == methodName); }
		public void StopAllCoroutines() { Coroutine.Stop(this, c => true); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> all = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, endOfFrame;
		internal int frame;
		internal float until;
		internal Coroutine waiting, waiter;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			all.Add(c);
			c.Resume();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in all.ToArray())
				if (c.owner == (object)owner && !c.done && match(c)) { c.done = true; all.Remove(c); }
		}

		// True when a plain wait (next frame or WaitForSeconds) is over.
		internal bool Ready { get { return !done && waiting == null && !endOfFrame && Time.frameCount >= frame && Time.time >= until; } }

		internal void Resume()
		{
			while (true)
			{
				bool more;
				waiting = null;
				endOfFrame = false;
				try { more = routine.MoveNext(); }
				catch (Exception e) { EngineHost.Report(e, owner, method ?? "coroutine"); more = false; }
				if (done) return;
				if (!more) { Finish(); return; }
				object y = routine.Current;
				// A yield of WaitForFixedUpdate, or of any value not handled below, waits just one
				// frame here, whereas Unity waits for the next physics step on WaitForFixedUpdate.
				frame = Time.frameCount + 1;
				until = 0f;
				if (y is IEnumerator) y = Start(owner, (IEnumerator)y, null);
				Coroutine sub = y as Coroutine;
				if (sub != null)
				{
					if (sub.done) continue;
					waiting = sub;
					sub.waiter = this;
				}
				else if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) endOfFrame = true;
				return;
			}
		}

		void Finish()
		{
			done = true;
			all.Remove(this);
			Coroutine w = waiter;
			waiter = null;
			if (w != null && !w.done && w.waiting == this) w.Resume();
		}
	}

	// Finds and calls script methods by name (public or private, in the class or its bases), as Unity's messages do.
	internal static class Script
	{
		static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name, args), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && (n == args || n == 0 && args == 1))
					{
						found = m;
						if (n == args) break;
					}
				}
			cache[(type, name, args)] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException, target, m.Name); }
			catch (ArgumentException e) { EngineHost.Report(e, target, m.Name); }
			return null;
		}

		// Calls a lifecycle method; a Start that is a coroutine is run as one.
		internal static void Call(Behaviour b, string name, object arg = null)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			MethodInfo m = Find(mb.GetType(), name, arg != null ? 1 : 0);
			if (m == null) return;
			IEnumerator e = Invoke(mb, m, arg) as IEnumerator;
			if (e != null && mb.gameObject.activeInHierarchy) Coroutine.Start(mb, e, name);
		}

		internal static bool Has(MonoBehaviour b, string name) { return Find(b.GetType(), name, 0) != null; }

		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name, arg != null ? 1 : 0);
			if (m == null) return false;
			object r = Invoke(b, m, arg);
			if (r is IEnumerator && b.gameObject.activeInHierarchy) Coroutine.Start(b, (IEnumerator)r, name);
			return true;
		}
	}
}
