// Part of the UnityEngine stand-in (not the engine): the deterministic frame loop (EngineLoop, a hook
// the start and tests drive), Time, and the registry of live objects (World).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frame = 1f / 60f;
		internal static double timeD, fixedTimeD;
		internal static bool inFixed;
		public static float time { get { return (float)(inFixed ? fixedTimeD : timeD); } }
		public static float deltaTime { get; internal set; } = frame;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		internal static void Reset()
		{
			timeD = fixedTimeD = 0; inFixed = false;
			deltaTime = frame; fixedDeltaTime = 0.02f; frameCount = 0;
		}
	}

	public static class EngineLoop
	{
		/// <summary>Exceptions thrown by game code inside engine callbacks (logged, as Unity does, and kept here).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			Time.frameCount++;
			// Unity measures each frame's real length, but this stub advances every frame by
			// exactly 1/60 s, so deltaTime outside FixedUpdate is always that constant.
			float dt = Time.frame;
			Time.timeD += dt; Time.deltaTime = dt;
			Input.BeginFrame();
			RunStarts();
			while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-7)
			{
				Time.fixedTimeD += Time.fixedDeltaTime; Time.inFixed = true; Time.deltaTime = Time.fixedDeltaTime;
				foreach (var b in World.behaviours.ToArray()) if (b.live && b.started) Messages.Call(b, "FixedUpdate");
				Physics2D.Simulate();
				World.fixedSteps++;
				foreach (var c in World.coroutines.ToArray())
					if (!c.done && c.wait == Coroutine.Wait.Fixed && c.fixedStep < World.fixedSteps) c.Advance();
				Time.inFixed = false;
			}
			Time.deltaTime = dt;
			RunStarts();
			// Only Update is sent here, and LateUpdate is never called anywhere in this stub,
			// unlike Unity, which calls it after every Update pass.
			foreach (var b in World.behaviours.ToArray()) if (b.live && b.started) Messages.Call(b, "Update");
			foreach (var c in World.coroutines.ToArray())
			{
				if (c.done || c.frame >= Time.frameCount) continue;
				if (c.wait == Coroutine.Wait.Frame || c.wait == Coroutine.Wait.Seconds && c.until <= Time.timeD + 1e-5) c.Advance();
			}
			foreach (var p in World.particles.ToArray()) p.Tick(dt);
			foreach (var a in World.audio.ToArray()) a.Tick(dt);
			foreach (var r in World.renderers.ToArray())
			{
				bool v = r.isVisible;
				if (v == r.wasVisible) continue;
				r.wasVisible = v;
				// Only the visible-to-invisible change sends a message; OnBecameVisible is never
				// sent in this stub, unlike Unity, which sends it when a renderer becomes visible.
				if (!v && r.gameObject.activeInHierarchy) r.gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			}
			foreach (var kv in World.pendingDestroy.ToArray())
				if (kv.Value <= Time.timeD + 1e-6) { World.pendingDestroy.Remove(kv); World.DestroyNow(kv.Key, true); }
			SceneManagement.SceneManager.LoadPending();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (var b in World.behaviours.ToArray())
			{
				if (!b.live || b.started) continue;
				b.started = true;
				object r;
				Messages.Invoke(b, "Start", null, false, out r);
				if (r is IEnumerator e && b.live) b.StartCoroutine(e);
			}
		}

		/// <summary>Steps frames until that much game time has passed (60 frames a second).</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 60.0 - 1e-3);
			for (int i = 0; i < n; i++) Step();
		}

		/// <summary>Destroys every object and clears all engine state (not the PlayerPrefs file).</summary>
		public static void Reset()
		{
			foreach (var g in World.objects.ToArray()) if (g.transform.parent == null) World.DestroyNow(g, false);
			foreach (var o in World.all.ToArray()) World.DestroyNow(o, false);
			World.all.Clear(); World.objects.Clear(); World.behaviours.Clear(); World.coroutines.Clear();
			World.pendingDestroy.Clear(); World.colliders.Clear(); World.renderers.Clear(); World.particles.Clear();
			World.audio.Clear(); World.cameras.Clear(); World.fixedSteps = 0;
			Time.Reset(); Input.Reset(); Resources.Reset(); Social.Reset(); PlayerPrefs.Reset(); RemoteSettings.Reset();
			Application.Reset(); SceneManagement.SceneManager.Reset(); Physics2D.Reset(); Screen.Reset();
			AudioListener.volume = 1f;
			UnityEngine.Random.InitState(UnityEngine.Random.DefaultSeed);
			exceptions.Clear();
		}

		/// <summary>Application focus: OnApplicationPause(paused) to every active behaviour.</summary>
		public static void SetPaused(bool paused)
		{
			foreach (var b in World.behaviours.ToArray()) if (b.awoken && b.gameObject.activeInHierarchy) Messages.Call(b, "OnApplicationPause", paused, true);
		}

		/// <summary>OnApplicationQuit to every active behaviour.</summary>
		public static void Quit()
		{
			foreach (var b in World.behaviours.ToArray()) if (b.awoken && b.gameObject.activeInHierarchy) Messages.Call(b, "OnApplicationQuit");
		}
	}

	internal static class World
	{
		internal static readonly List<Object> all = new List<Object>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Renderer> renderers = new List<Renderer>();
		internal static readonly List<ParticleSystem> particles = new List<ParticleSystem>();
		internal static readonly List<AudioSource> audio = new List<AudioSource>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static int fixedSteps;

		internal static Array ToArray<T>(List<T> l, Type element)
		{
			var a = Array.CreateInstance(element, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return a;
		}

		static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var c in g.transform.children) Subtree(c.gameObject, into);
		}

		// Awake / OnEnable / OnDisable for every behaviour under g after its activeInHierarchy changed.
		internal static void ActivationChanged(GameObject g)
		{
			var l = new List<GameObject>();
			Subtree(g, l);
			foreach (var go in l) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) mb.Sync();
		}

		internal static void DestroyNow(Object o, bool compact)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (o is GameObject g)
			{
				var l = new List<GameObject>();
				Subtree(g, l);
				foreach (var go in l) foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable"); } }
				foreach (var go in l) foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
				var t = g.transform;
				if (t.m_Parent != null) { t.m_Parent.children.Remove(t); t.m_Parent = null; }
				foreach (var go in l)
				{
					foreach (var c in go.components) c.destroyed = true;
					go.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable"); }
					if (mb.awoken) Messages.Call(mb, "OnDestroy");
				}
				if (c.gameObject != null) c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else
			{
				if (o is ScriptableObject) { Messages.Call(o, "OnDisable"); Messages.Call(o, "OnDestroy"); }
				o.destroyed = true;
			}
			if (compact) Compact();
		}

		internal static void Compact()
		{
			all.RemoveAll(x => x.destroyed); objects.RemoveAll(x => x.destroyed); behaviours.RemoveAll(x => x.destroyed);
			colliders.RemoveAll(x => x.destroyed); renderers.RemoveAll(x => x.destroyed); particles.RemoveAll(x => x.destroyed);
			audio.RemoveAll(x => x.destroyed); cameras.RemoveAll(x => x.destroyed);
		}
	}
}
