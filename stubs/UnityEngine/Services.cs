// Part of the UnityEngine stand-in (not the engine): Debug, PlayerPrefs (a plain file), Application,
// scenes, Resources, RemoteSettings (defaults only) and the Android Java bridge (no Java runtime).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>When true nothing is printed.</summary>
		public static bool quiet;
		static void Write(string kind, object m) { if (!quiet) Console.Out.WriteLine("[" + kind + "] " + (m == null ? "Null" : m.ToString())); }
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception e) { Write("Error", e); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
		static string path;

		/// <summary>null = memory only; setting it loads that file (if any); every Set/Delete/Save writes it.</summary>
		public static string filePath
		{
			get { return path; }
			set { path = value; values.Clear(); if (path != null && File.Exists(path)) Load(); }
		}
		internal static void Reset() { path = null; values.Clear(); }

		static void Load()
		{
			foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
			{
				var p = line.Split('\t');
				if (p.Length == 3 && p[1].Length == 1) values[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
			}
		}
		public static void Save()
		{
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var kv in values) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every Set writes the whole file at once; Unity keeps changes in memory until Save or a
		/// normal quit.
		/// </summary>
		static void Set(string key, char type, string v) { values[key] = new KeyValuePair<char, string>(type, v); Save(); }
		static string Get(string key, char type) { KeyValuePair<char, string> v; return values.TryGetValue(key, out v) && v.Key == type ? v.Value : null; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { var s = Get(key, 'i'); return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public enum SystemLanguage { English, Swedish }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Every address OpenURL was given.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>Set by Quit().</summary>
		public static bool quitRequested;
		public static void OpenURL(string url) { if (!Debug.quiet) Console.Out.WriteLine("OpenURL: " + url); openedURLs.Add(url); }
		/// <summary>
		/// Only a flag is set and the program keeps running; Unity closes the player application.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		internal static void Reset()
		{
			openedURLs.Clear(); quitRequested = false; targetFrameRate = -1; runInBackground = false;
			systemLanguage = SystemLanguage.English; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset under a name for Load. A GameObject becomes an asset (a prefab): it
		/// leaves the scene — no lifecycle, not found by Find/FindObjectOfType, kept across scene loads.</summary>
		public static void Register(string name, Object asset)
		{
			assets[name] = asset;
			var g = asset as GameObject;
			if (g == null) return;
			if (g.transform.parent != null) g.transform.SetParent(null, true);
			g.assetRoot = true;
			foreach (var mb in g.GetComponentsInChildren<MonoBehaviour>(true)) { mb.StopAllCoroutines(); mb.live = false; }
		}
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) && o ? o : null; }
		/// <summary>Every object of the type, active or not, scene objects first, then assets.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var scene = new List<Object>(); var rest = new List<Object>();
			foreach (var o in World.all.ToArray())
			{
				if (o.destroyed || !type.IsInstanceOfType(o)) continue;
				GameObject g = o as GameObject ?? (o as Component)?.gameObject;
				(g != null && g.InScene ? scene : rest).Add(o);
			}
			scene.AddRange(rest);
			return (Object[])World.ToArray(scene, type);
		}
		internal static void Reset() { assets.Clear(); }
	}

	public static class RemoteSettings
	{
		/// <summary>
		/// Both getters always hand back the default they are given; Unity returns the remotely
		/// fetched value when one exists for the key.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return defaultValue; }
		public static bool GetBool(string key, bool defaultValue = false) { return defaultValue; }
		internal static void Reset() { }
	}

	public class AndroidJavaClass : IDisposable
	{
		public AndroidJavaClass(string className) { }
		/// <summary>
		/// Always returns default(T) and makes no Java call; on Android, Unity reads the static
		/// field through the Java runtime.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds scene `index` after a load destroyed what DontDestroyOnLoad did not keep.</summary>
		public static Action<int> sceneBuilder;
		static int pending = -1;

		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
		internal static void Reset() { sceneBuilder = null; pending = -1; }

		// At the end of a frame: destroy the scene (keeping DontDestroyOnLoad roots and assets), then rebuild.
		internal static void LoadPending()
		{
			if (pending < 0) return;
			int index = pending; pending = -1;
			foreach (var g in World.objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad && !g.assetRoot) World.DestroyNow(g, false);
			World.Compact();
			World.pendingDestroy.RemoveAll(kv => kv.Key.destroyed);
			if (sceneBuilder != null) sceneBuilder(index);
		}
	}
}
