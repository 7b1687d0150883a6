// Part of the UnityEngine stand-in (not the engine): the object model — Object, ScriptableObject,
// Instantiate's deep copy, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal int id;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string m_Name = "";

		public Object() { id = ++nextId; World.all.Add(this); }

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !Alive(this)); }
		public override int GetHashCode() { return id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// ---- finding ----
		internal static bool InActiveScene(Object o)
		{
			if (o.destroyed) return false;
			if (o is GameObject g) return g.InScene && g.activeInHierarchy;
			if (o is Component c) return c.gameObject != null && c.gameObject.InScene && c.gameObject.activeInHierarchy;
			return o is ScriptableObject;
		}
		public static Object FindObjectOfType(Type type)
		{
			var all = World.all;
			for (int i = 0; i < all.Count; i++) if (type.IsInstanceOfType(all[i]) && InActiveScene(all[i])) return all[i];
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var l = new List<Object>();
			var all = World.all;
			for (int i = 0; i < all.Count; i++) if (type.IsInstanceOfType(all[i]) && InActiveScene(all[i])) l.Add(all[i]);
			return (Object[])World.ToArray(l, type);
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		// ---- destroying ----
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!Alive(obj)) return;
			World.pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
		}
		/// <summary>
		/// The second argument is ignored here and assets are destroyed too; Unity refuses to
		/// destroy an asset unless allowDestroyingAssets is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { World.DestroyNow(obj, true); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// Here a child object marks its root, so the whole hierarchy is kept; Unity applies
			// DontDestroyOnLoad only to root GameObjects and logs a warning otherwise.
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- instantiating ----
		public static Object Instantiate(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				var copy = original is Material mat ? new Material(mat) : (Object)original.MemberwiseClone();
				if (!(copy is Material)) { copy.id = ++nextId; World.all.Add(copy); }
				copy.name = original.name + "(Clone)";
				CopyFields(original, copy, map);
				if (copy is ScriptableObject so) so.Wake();
				return copy;
			}
			var gos = new List<GameObject>();
			GameObject root = CloneGO(src, null, map, gos);
			root.name = src.name + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			foreach (var g in gos) g.building = false;
			foreach (var g in gos) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) mb.Sync();
			return map[original];
		}

		static GameObject CloneGO(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> gos)
		{
			var g = new GameObject(src.name, true);
			gos.Add(g);
			g.tag = src.tag; g.layer = src.layer; g.m_Active = src.m_Active;
			Transform s = src.transform, d = g.transform;
			d.lp = s.lp; d.lr = s.lr; d.ls = s.ls;
			if (parent != null) { d.m_Parent = parent; parent.children.Add(d); }
			map[src] = g; map[s] = d;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				g.Attach(n);
				map[c] = n;
			}
			foreach (var ch in s.children) CloneGO(ch.gameObject, d, map, gos);
			return g;
		}

		// Copies every instance field except [NonSerialized] ones, delegates, readonly fields and the
		// engine's own bookkeeping; values that are not copyable (dictionaries, plain non-[Serializable]
		// classes...) keep the copy's own constructor value, as Unity's serializer would.
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object nv;
					if (CopyValue(f.GetValue(from), map, depth, out nv)) f.SetValue(to, nv);
				}
			}
		}

		static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			if (v is Delegate || depth > 7) return false;
			Type t = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), map, depth + 1, out e)) na.SetValue(e, i); }
				result = na; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { object ne; nl.Add(CopyValue(e, map, depth + 1, out ne) ? ne : e); }
				result = nl; return true;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return false;
			object n = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, map, depth + 1);
			result = n; return true;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			so.Wake();
			return so;
		}
		internal void Wake() { Messages.Call(this, "Awake"); Messages.Call(this, "OnEnable"); }
	}

	// ---- attributes (metadata only) ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
}
