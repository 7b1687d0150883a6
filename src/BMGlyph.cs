using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BMGlyph
{
	public int index;
	public int x;
	public int y;
	public int width;
	public int height;
	public int offsetX;
	public int offsetY;
	public int advance;
	public int channel;

	/// <summary>
	/// Flat list of pairs: each even index holds a previous character and the following odd index
	/// holds its kerning amount.
	/// </summary>
	public List<int> kerning;

	/// <summary>
	/// Retrieves the kerning, if any, for the specified character.
	/// </summary>

	public int GetKerning (int previousChar)
	{
		// A previous character of 0 never kerns, so a glyph at the start of text always gets 0.
		if (kerning != null && previousChar != 0)
		{
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
			{
				if (kerning[i] == previousChar)
					return kerning[i + 1];
			}
		}
		return 0;
	}

	/// <summary>
	/// Sets the kerning value for the specified character.
	/// </summary>

	public void SetKerning (int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();

		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}

		// No pair exists for this character yet, so a new pair is appended and the list stays
		// even-length.
		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trim the glyph, adjusting its offsets and texture coordinates.
	/// </summary>

	public void Trim (int xMin, int yMin, int xMax, int yMax)
	{
		// The far edges are taken before x and y move, so right and bottom clipping uses the
		// original bounds. Example: x=2, width=10, xMin=5, xMax=9 gives x=5, width=4.
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin)
		{
			int xMin_ = xMin - x;
			x += xMin_;
			width -= xMin_;
			offsetX += xMin_;
		}

		if (y < yMin)
		{
			int yMin_ = yMin - y;
			y += yMin_;
			height -= yMin_;
			offsetY += yMin_;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
