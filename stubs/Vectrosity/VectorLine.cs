// Stand-in for the Vectrosity line kit (not Vectrosity itself): a line keeps its points, width and
// segment colours on an object of its own that carries a Renderer; Draw hands the colour to that
// renderer's material (nothing is meshed).
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete, Points }
	public enum Joins { Fill, Weld, None }

	public class VectorLine
	{
		public string name;
		public List<Vector2> points2;
		public float lineWidth;
		public LineType lineType;
		public Joins joins;
		public GameObject vectorObject;
		Color[] colors;

		public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins)
		{
			this.name = name;
			points2 = new List<Vector2>(points);
			lineWidth = width;
			this.lineType = lineType;
			this.joins = joins;
			vectorObject = new GameObject(name);
			Renderer r = vectorObject.AddComponent<MeshRenderer>();
			if (material != null) r.sharedMaterial = new Material(material);
			int segments = lineType == LineType.Discrete ? points.Length / 2 : lineType == LineType.Points ? points.Length : points.Length - 1;
			colors = new Color[Mathf.Max(1, segments)];
			for (int i = 0; i < colors.Length; i++) colors[i] = Color.white;
		}

		/// <summary>Colours every segment; channels are clamped to 0..1.</summary>
		public void SetColor(Color color)
		{
			Color c = new Color(Mathf.Clamp01(color.r), Mathf.Clamp01(color.g), Mathf.Clamp01(color.b), Mathf.Clamp01(color.a));
			for (int i = 0; i < colors.Length; i++) colors[i] = c;
		}

		public Color GetColor(int index) { return colors[index]; }

		public void Draw()
		{
			if (vectorObject == null) return;
			Renderer r = vectorObject.GetComponent<Renderer>();
			if (r != null) r.material.color = colors[0];
		}
	}
}
