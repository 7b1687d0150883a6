// Part of the UnityEngine stand-in (not the engine): Behaviour, MonoBehaviour, coroutines and the
// reflective message dispatch (methods found at any access level, cached per type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour mb) mb.Sync(); }
		}
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, Other }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal Wait wait;
		internal int frame, fixedStep;
		internal double until;
		internal Coroutine other;
		internal List<Coroutine> waiters;

		// Runs the routine to its next yield and records what it waits for.
		internal void Advance()
		{
			if (done) return;
			object yielded;
			try
			{
				if (!routine.MoveNext()) { Finish(); return; }
				yielded = routine.Current;
			}
			catch (Exception e) { Messages.Report(e); Finish(); return; }
			frame = Time.frameCount; fixedStep = World.fixedSteps;
			other = null;
			if (yielded is WaitForSeconds ws) { wait = Wait.Seconds; until = Time.timeD + ws.seconds; }
			else if (yielded is WaitForFixedUpdate) wait = Wait.Fixed;
			else if (yielded is Coroutine co) WaitOn(co);
			else if (yielded is IEnumerator ie) WaitOn(owner.Begin(ie, true));
			else wait = Wait.Frame;
		}
		void WaitOn(Coroutine co)
		{
			if (co == null || co.done) { wait = Wait.Frame; return; }
			wait = Wait.Other; other = co;
			(co.waiters ?? (co.waiters = new List<Coroutine>())).Add(this);
		}
		internal void Finish()
		{
			if (done) return;
			done = true;
			World.coroutines.Remove(this);
			owner.routines.Remove(this);
			if (waiters != null) foreach (var w in waiters.ToArray()) if (!w.done && w.other == this) w.Advance();
		}
		internal void Stop() { if (done) return; done = true; World.coroutines.Remove(this); owner.routines.Remove(this); }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;
		[NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();
		internal override void OnAttach() { World.behaviours.Add(this); }

		// Brings Awake / OnEnable / OnDisable in line with the object's state.
		internal void Sync()
		{
			if (destroyed || gameObject == null || !gameObject.InScene) return;
			if (gameObject.activeInHierarchy && !awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
				if (destroyed) return;
			}
			bool want = enabled && gameObject.activeInHierarchy;
			if (want != live)
			{
				live = want;
				Messages.Call(this, want ? "OnEnable" : "OnDisable");
			}
			if (!gameObject.activeInHierarchy) StopAllCoroutines();
		}

		// ---- coroutines ----
		internal Coroutine Begin(IEnumerator routine, bool nested = false)
		{
			if (routine == null) return null;
			if (!nested && (gameObject == null || !gameObject.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			routines.Add(c);
			World.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.ToArray()) if (c.routine == routine) c.Stop(); }
		// By name it stops only coroutines started by name; the game starts none that way.
		public void StopCoroutine(string methodName) { }
		public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }

	}

	// Finds and calls methods by name at any access level; exceptions are logged as Unity does.
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Find(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] ms;
			if (byName.TryGetValue(name, out ms)) return ms;
			var l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					var bd = m.GetBaseDefinition();
					if (!l.Exists(x => x.GetBaseDefinition() == bd)) l.Add(m);
				}
			return byName[name] = l.ToArray();
		}

		internal static bool Invoke(object target, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			MethodInfo pick = null;
			foreach (var m in Find(target.GetType(), name))
			{
				var ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && Fits(ref arg, ps[0].ParameterType)) { pick = m; break; }
				if (ps.Length == 0 && pick == null) pick = m;
				if (!hasArg && ps.Length == 1 && ps[0].IsOptional && pick == null) pick = m;
			}
			if (pick == null) return false;
			var pars = pick.GetParameters();
			object[] args = pars.Length == 0 ? null : new[] { hasArg ? arg : pars[0].DefaultValue };
			try { result = pick.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (ArgumentException e) { Report(e); }
			return true;
		}
		static bool Fits(ref object arg, Type p)
		{
			if (arg == null) return !p.IsValueType;
			if (p.IsInstanceOfType(arg)) return true;
			if (!p.IsPrimitive || !(arg is IConvertible)) return false;
			try { arg = Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture); return true; } catch { return false; }
		}
		internal static bool Call(object target, string name) { object r; return Invoke(target, name, null, false, out r); }
		internal static bool Call(object target, string name, object arg, bool hasArg) { object r; return Invoke(target, name, arg, hasArg, out r); }

		internal static void Report(Exception e)
		{
			// Unity only logs an exception thrown in a message or coroutine, but this stub also
			// keeps each one in EngineLoop.exceptions, so a caller can see afterwards what was
			// thrown.
			EngineLoop.exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}
