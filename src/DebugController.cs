/*
 * Debug helper that jumps the game to a random level block matching a rocket count. It stores that
 * block's starting level and may reload the first scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DebugController : MonoBehaviour
{
	public int rockets = 0;

	public void SetRockets()
	{
		Debug.Log("search from : " + rockets);
		GameLogic gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;

		List<LevelBlock> validBlocks = new List<LevelBlock>();

		foreach (LevelBlock block in gameLogic.blockList)
		{
			if (rockets >= block.levelMin && rockets <= block.levelMax)
			{
				validBlocks.Add(block);
			}
		}

		// Picks uniformly among the blocks whose inclusive levelMin to levelMax range holds
		// rockets. At least one block must match, or indexing the empty list throws.
		int index = Random.Range(0, validBlocks.Count);
		LevelBlock selectedBlock = validBlocks[index];

		Debug.Log("Select Block:  valids: " + validBlocks.Count + " . total: " + gameLogic.blockList.Length + ", min: " + selectedBlock.levelMin);

		if (GameSettings.IAPDebugModeMaster || PlayerPrefs.GetInt("MASTERMODE", 0) == 0)
		{
			PlayerPrefs.SetInt("SCORE_CURRENT", selectedBlock.levelMin);
		}

		gameLogic.rocketDebugLevel = selectedBlock.levelMin;

		MasterIndexUtil.SetIndex(rockets);

		// Reloads only when master mode is off, and clears ResourcePool before loading scene 0.
		if (PlayerPrefs.GetInt("MASTERMODE", 0) == 0)
		{
			ResourcePool.Destroy();
			SceneManager.LoadScene(0);
		}
	}
}
