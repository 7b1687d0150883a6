// Stand-in for the RageSpline curve component (not RageSpline itself): a smooth closed curve
// (closed Catmull-Rom) through control points the scene sets; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	/// <summary>Control points in local space, in order around the loop.</summary>
	public List<Vector3> points = new List<Vector3>();

	public void SetPoints(IEnumerable<Vector3> newPoints)
	{
		points = new List<Vector3>(newPoints);
	}

	public Curve spline { get { return new Curve(points); } }

	public class Curve
	{
		readonly List<Vector3> p;
		public Curve(List<Vector3> points) { p = points; }

		/// <summary>The local point at t along the closed curve; t wraps, so 0 and 1 are the first
		/// control point.</summary>
		public Vector3 GetPoint(float t)
		{
			int n = p.Count;
			if (n == 0) return Vector3.zero;
			if (n == 1) return p[0];
			t = t - Mathf.Floor(t);
			float s = t * n;
			int i = Mathf.Min(Mathf.FloorToInt(s), n - 1);
			float u = s - i;
			Vector3 a = p[(i + n - 1) % n], b = p[i], c = p[(i + 1) % n], d = p[(i + 2) % n];
			return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
		}
	}
}
