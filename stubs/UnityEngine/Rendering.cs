// Part of the UnityEngine stand-in (not the engine): renderers (visibility against the main
// orthographic camera), camera, screen, materials, particle systems, and the
// immediate-mode GUI and gizmos (no drawing happens: no-ops).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScreenOrientation { Portrait }

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		internal static void Reset() { width = 1080; height = 1920; orientation = ScreenOrientation.Portrait; }
	}

	public class Display
	{
		public static Display[] displays = { new Display() };
		public int systemWidth { get { return Screen.width; } }
		public int systemHeight { get { return Screen.height; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[NonSerialized] internal bool wasVisible;
		/// <summary>Local size of what is drawn (bounds), used with lossyScale as the margin of the view test.</summary>
		public Vector2 size;
		public Material sharedMaterial;
		internal override void OnAttach() { World.renderers.Add(this); }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material
		{
			get { return sharedMaterial ?? (sharedMaterial = new Material()); }
			set { sharedMaterial = value; }
		}

		// Visible while the object is active, the renderer enabled, and its position (plus half its
		// scaled size and a small margin) inside Camera.main's orthographic view.
		public bool isVisible
		{
			get
			{
				if (destroyed || !m_Enabled || !gameObject.InScene || !gameObject.activeInHierarchy) return false;
				Camera cam = Camera.main;
				if (cam == null) return false;
				Vector3 p = transform.position, c = cam.transform.position, s = transform.lossyScale;
				float mx = Math.Abs(size.x * s.x) / 2f + 0.01f, my = Math.Abs(size.y * s.y) / 2f + 0.01f;
				return Math.Abs(p.x - c.x) <= cam.orthographicSize * cam.aspect + mx && Math.Abs(p.y - c.y) <= cam.orthographicSize + my;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize;
		public Color backgroundColor;
		[SerializeField] float m_Aspect = -1f;
		internal override void OnAttach() { World.cameras.Add(this); }
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }

		/// <summary>First enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var c in World.cameras) if (!c.destroyed && c.enabled && c.gameObject.InScene && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	// ---- particles ----
	[Serializable]
	public struct MinMaxCurve
	{
		public float constantMin;
		public MinMaxCurve(float constant) { constantMin = constant; }
		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	// Play emits a burst of `burst` particles and plays for `duration` seconds; particles live `lifetime` seconds.
	public class ParticleSystem : Component
	{
		const float duration = 1f, lifetime = 1f;
		const int burst = 10;
		public MinMaxCurve startSize, startSpeed;
		[NonSerialized] bool playing, emitting;
		[NonSerialized] float elapsed;
		[NonSerialized] readonly List<float> left = new List<float>();
		internal override void OnAttach() { World.particles.Add(this); }

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value; } }
			public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
		}
		public MainModule main { get { return new MainModule(this); } }
		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return left.Count; } }

		ParticleSystem[] Targets(bool withChildren)
		{ return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play(bool withChildren = true)
		{
			foreach (var p in Targets(withChildren))
			{
				if (p.playing) continue;
				p.playing = p.emitting = true; p.elapsed = 0f;
				p.Emit(burst);
			}
		}
		public void Stop(bool withChildren = true) { foreach (var p in Targets(withChildren)) p.playing = p.emitting = false; }
		public void Clear(bool withChildren = true) { foreach (var p in Targets(withChildren)) p.left.Clear(); }
		void Emit(int count) { for (int i = 0; i < count; i++) left.Add(lifetime); }

		internal void Tick(float dt)
		{
			if (destroyed || !gameObject.InScene) return;
			if (!gameObject.activeInHierarchy) { playing = emitting = false; left.Clear(); return; }
			for (int i = left.Count - 1; i >= 0; i--) if ((left[i] -= dt) <= 0f) left.RemoveAt(i);
			if (!playing) return;
			elapsed += dt;
			if (emitting && elapsed >= duration) emitting = false;
			if (!emitting && left.Count == 0) playing = false;
		}
	}

	// ---- immediate-mode GUI and gizmos: nothing is drawn ----
	public sealed class GUILayoutOption { }
	public class GUIStyle { }

	public static class GUILayout
	{
		/// <summary>Open Begin* groups (Begin adds one, End takes one away).</summary>
		public static int depth;
		public static void BeginHorizontal(params GUILayoutOption[] options) { depth++; }
		public static void EndHorizontal() { depth--; }
		public static void BeginVertical(params GUILayoutOption[] options) { depth++; }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { depth++; }
		public static void EndVertical() { depth--; }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
