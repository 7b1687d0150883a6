// Part of the UnityEngine stand-in (not the engine): renderers (visibility against the main
// orthographic camera), camera, screen, materials/sprites/textures, particle systems, and the
// immediate-mode GUI and gizmos (no drawing happens: no-ops).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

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

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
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
			get { return sharedMaterial ?? (sharedMaterial = new Material((Shader)null) { name = "Default-Material" }); }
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
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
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
		public float constantMin, constantMax;
		public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
		public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }
		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	// Play emits a burst (burstCount particles) and plays for `duration`; particles live `startLifetime`.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public MinMaxCurve startLifetime = 1f, startSize = 1f, startSpeed = 5f;
		public int burstCount = 10;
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
			public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
			public float duration { get { return ps.duration; } set { ps.duration = value; } }
			public bool loop { get { return ps.loop; } set { ps.loop = value; } }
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
				p.Emit(p.burstCount);
			}
		}
		public void Stop(bool withChildren = true) { foreach (var p in Targets(withChildren)) p.playing = p.emitting = false; }
		public void Clear(bool withChildren = true) { foreach (var p in Targets(withChildren)) p.left.Clear(); }
		public void Emit(int count) { for (int i = 0; i < count; i++) left.Add(Math.Max(0.001f, startLifetime.constantMax)); }

		internal void Tick(float dt)
		{
			if (destroyed || !gameObject.InScene) return;
			if (!gameObject.activeInHierarchy) { playing = emitting = false; left.Clear(); return; }
			for (int i = left.Count - 1; i >= 0; i--) if ((left[i] -= dt) <= 0f) left.RemoveAt(i);
			if (!playing) return;
			elapsed += dt;
			if (emitting && elapsed >= duration)
			{
				if (loop) { elapsed -= duration; Emit(burstCount); }
				else emitting = false;
			}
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
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { depth++; }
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
