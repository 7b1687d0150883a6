using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, one group a part: glyph kerning and trimming, animation timing,
/// and the level words a block spells.
/// </summary>
public class RuleTests
{
	[Fact]
	public void GlyphKerningKeepsPairsAndTrimClipsAgainstTheOriginalEdges ()
	{
		var glyph = new BMGlyph { x = 2, y = 0, width = 10, height = 8 };
		Assert.Equal (0, glyph.GetKerning ('A'));
		glyph.SetKerning ('A', -2);
		glyph.SetKerning ('V', 3);
		glyph.SetKerning ('A', -4);
		Assert.Equal (new List<int> { 'A', -4, 'V', 3 }, glyph.kerning);
		Assert.Equal (3, glyph.GetKerning ('V'));
		Assert.Equal (0, glyph.GetKerning (0));

		glyph.Trim (5, 2, 9, 6);
		Assert.Equal (new[] { 5, 4, 3 }, new[] { glyph.x, glyph.width, glyph.offsetX });
		Assert.Equal (new[] { 2, 4, 2 }, new[] { glyph.y, glyph.height, glyph.offsetY });
	}

	[Fact]
	public void AnimationTimerCountsTheDelayAndStopCompletesOnTheNextUpdate ()
	{
		var timer = new AnimationTimer (0.8f, 0.2f);
		Assert.False (timer.isStarted);
		for (int i = 0; i < 54; i++) timer.Update ();   // 0.9 s of 1/60 s frames
		Assert.False (timer.isComplete);
		Assert.Equal (0.8f, timer.time);
		for (int i = 0; i < 7; i++) timer.Update ();
		Assert.True (timer.isComplete);

		var stopped = new AnimationTimer (5f);
		stopped.Stop ();
		Assert.False (stopped.isComplete);
		stopped.Update ();
		Assert.True (stopped.isComplete);
		stopped.Reset ();
		stopped.Update ();
		Assert.False (stopped.isComplete);
	}

	[Fact]
	public void LevelBlockSpellsItsWordFromTheClusterTexts ()
	{
		var go = new GameObject ("Level 12");
		go.SetActive (false);
		var block = go.AddComponent<LevelBlock> ();
		Assert.Equal (12, block.nameNumber ());
		Assert.Equal ("NO WORD", block.getLevelWord ());
		block.cluster0Text = "RO";
		block.cluster1Text = "CKE";
		block.cluster6Text = "T";
		Assert.Equal ("ROCKET", block.getLevelWord ());
		Assert.Equal ("K", block.getClusterLetter (1, 1));
		Assert.Equal ("T", block.getClusterLetter (6, 0));
		Assert.Equal ("HUH?", block.getClusterText (7));
		Assert.Throws<System.IndexOutOfRangeException> (() => block.getClusterLetter (2, 0));
	}
}
