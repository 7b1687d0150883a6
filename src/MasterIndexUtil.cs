using UnityEngine;

/// <summary>
/// Master mode is split into sections of rocket hits: every hitsPerSection hits is one section, up
/// to lastIndex (hits 0-19 give 0, 20-39 give 1, ... 100 and more give 5). The section reached is
/// kept in PlayerPrefs under "MASTER_INDEX"; it picks the master rocket and arrow sprites, the
/// items lit on the master screen, and the feedback line on the score screen.
/// </summary>
public static class MasterIndexUtil
{
	public const string PrefKey = "MASTER_INDEX";
	public const int hitsPerSection = 20;
	public const int lastIndex = 5;

	/// <summary>
	/// The stored section, 0 when none was stored.
	/// </summary>
	public static int GetIndex()
	{
		return Mathf.Clamp(PlayerPrefs.GetInt(PrefKey, 0), 0, lastIndex);
	}

	/// <summary>
	/// The section for a number of rocket hits, 0 to lastIndex.
	/// </summary>
	public static int GetIndex(int hits)
	{
		return Mathf.Clamp(hits / hitsPerSection, 0, lastIndex);
	}

	public static void SetIndex(int hits)
	{
		PlayerPrefs.SetInt(PrefKey, GetIndex(hits));
	}

	/// <summary>
	/// Factor on the rockets' move time (the time of one round of the path): 1 outside master
	/// mode; in master mode 0.85 at section 0 and 0.05 less per section, so rockets circle faster.
	/// </summary>
	public static float GameSpeed()
	{
		if (PlayerPrefs.GetInt("MASTERMODE", 0) == 0) {
			return 1f;
		}
		return 0.85f - 0.05f * GetIndex();
	}
}
