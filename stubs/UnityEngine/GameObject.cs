// Part of the UnityEngine stand-in (not the engine): GameObject, Component, component look-ups and
// SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool m_Active = true, keepOnLoad, assetRoot, building;
		[NonSerialized] Transform m_Transform;
		/// <summary>
		/// Any string is kept as the tag here, while Unity throws when code sets a tag that is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool building)
		{
			this.name = name; this.building = building;
			m_Transform = new Transform();
			Attach(m_Transform);
			World.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_Active) return false; return !destroyed; }
		}
		internal bool InScene { get { return !building && !destroyed && !m_Transform.root.gameObject.assetRoot; } }

		public void SetActive(bool value)
		{
			if (m_Active == value || destroyed) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) World.ActivationChanged(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			c.OnAttach();
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb) mb.Sync();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// ---- look-ups ----
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { var l = new List<Component>(); Collect(typeof(T), l, false, true); return (T[])World.ToArray(l, typeof(T)); }

		void Collect(Type type, List<Component> into, bool children, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) { if (!children) return; }
			else foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) into.Add(c);
			if (children) foreach (var ch in m_Transform.children.ToArray()) ch.gameObject.Collect(type, into, true, includeInactive);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{ var l = new List<Component>(); Collect(typeof(T), l, true, includeInactive); return (T[])World.ToArray(l, typeof(T)); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{ var l = new List<Component>(); Collect(type, l, true, includeInactive); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in World.objects.ToArray())
			{
				if (g.name != parts[0] || !g.InScene || !g.activeInHierarchy) continue;
				if (name.StartsWith("/") && g.transform.parent != null) continue;
				if (parts.Length == 1) return g;
				var t = g.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---- messages ----
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasArg)
		{
			bool any = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Messages.Call(c, methodName, value, hasArg)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.transform; } }
		public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		internal virtual void OnAttach() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
	}
}
