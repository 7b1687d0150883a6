// Part of the UnityEngine stand-in (not the engine): 2D bodies and colliders with trigger detection
// only — world rectangles that begin to overlap after a fixed step get OnTriggerEnter2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		[NonSerialized] bool sleeping;
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsAwake() { return !sleeping; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal override void OnAttach() { World.colliders.Add(this); }
		public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }
		internal virtual Vector2 Extents { get { return Vector2.zero; } }

		// World axis-aligned rectangle: scale and the rotation seen in the XY plane applied to the shape.
		internal void Bounds(out float minX, out float minY, out float maxX, out float maxY)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale, r = t.right;
			float ang = (r.x * r.x + r.y * r.y) > 1e-6f ? (float)Math.Atan2(r.y, r.x) : 0f;
			float c = (float)Math.Cos(ang), sn = (float)Math.Sin(ang);
			Vector3 p = t.position;
			Vector2 e = Extents, o = offset;
			float ox = o.x * s.x, oy = o.y * s.y;
			float cx = p.x + ox * c - oy * sn, cy = p.y + ox * sn + oy * c;
			float ex = Math.Abs(e.x * s.x), ey = Math.Abs(e.y * s.y);
			float hx = Math.Abs(ex * c) + Math.Abs(ey * sn), hy = Math.Abs(ex * sn) + Math.Abs(ey * c);
			minX = cx - hx; maxX = cx + hx; minY = cy - hy; maxY = cy + hy;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extents { get { return new Vector2(size.x / 2f, size.y / 2f); } }
	}

	public static class Physics2D
	{
		static readonly HashSet<long> ignored = new HashSet<long>();
		static HashSet<long> touching = new HashSet<long>();

		static long Key(Collider2D a, Collider2D b)
		{
			int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
			return ((long)x << 32) | (uint)y;
		}
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
		}
		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		// After each fixed step: trigger enter for pairs that begin to overlap.
		internal static void Simulate()
		{
			var cols = new List<Collider2D>();
			var bodies = new List<Rigidbody2D>();
			var boxes = new List<float[]>();
			foreach (var c in World.colliders.ToArray())
			{
				if (c.destroyed || !c.enabled || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) continue;
				float minX, minY, maxX, maxY;
				c.Bounds(out minX, out minY, out maxX, out maxY);
				cols.Add(c); bodies.Add(c.attachedRigidbody); boxes.Add(new[] { minX, minY, maxX, maxY });
			}
			var now = new HashSet<long>();
			var enters = new List<int[]>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody2D ri = bodies[i], rj = bodies[j];
					bool awake = ri != null && ri.IsAwake() || rj != null && rj.IsAwake();
					if (!awake || ri != null && ri == rj) continue;
					float[] p = boxes[i], q = boxes[j];
					// Overlap is tested on axis-aligned world rectangles, so a rotated box counts
					// by its enclosing rectangle; Unity tests the actual rotated shape.
					if (p[0] > q[2] || q[0] > p[2] || p[1] > q[3] || q[1] > p[3]) continue;
					long k = Key(cols[i], cols[j]);
					if (ignored.Contains(k)) continue;
					now.Add(k);
					if (!touching.Contains(k)) enters.Add(new[] { i, j });
				}
			touching = now;
			foreach (var pair in enters)
			{
				Send(cols[pair[0]], bodies[pair[0]], cols[pair[1]]);
				Send(cols[pair[1]], bodies[pair[1]], cols[pair[0]]);
			}
		}

		static void Send(Collider2D self, Rigidbody2D body, Collider2D other)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			// Only OnTriggerEnter2D is ever sent, even between colliders that are not triggers;
			// Unity also sends OnTriggerStay2D, OnTriggerExit2D and, for non-trigger colliders,
			// the collision messages.
			self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
				body.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
