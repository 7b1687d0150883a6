// Stand-in for the Vectrosity line kit (not Vectrosity itself): a line keeps its segment colours
// and has an object of its own that carries a Renderer; Draw hands the colour to that renderer's
// material (nothing is meshed).
using UnityEngine;

namespace Vectrosity
{
	/// <summary>Discrete: each pair of points is one segment.</summary>
	public enum LineType { Discrete }
	public enum Joins { None }

	public class VectorLine
	{
		public GameObject vectorObject;
		Color[] colors;

		public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins)
		{
			vectorObject = new GameObject(name);
			Renderer r = vectorObject.AddComponent<MeshRenderer>();
			if (material != null) r.sharedMaterial = new Material(material);
			colors = new Color[Mathf.Max(1, points.Length / 2)];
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
