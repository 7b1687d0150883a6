/*
 * On Awake, walks every LevelBlock under Blocks and, for at most the first 100 ClusterSpawnPoints
 * of each, calls Refresh(false) and then copies its three cluster positions into the matching true
 * position fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClusterPositionSaverScript : MonoBehaviour
{
	public GameObject Blocks;
	public BlocksCreator bCreator;
	public GameLogic logic;

	void Awake()
	{
		LevelBlock[] blocks = Blocks.GetComponentsInChildren<LevelBlock>();
		foreach (var block in blocks) 
		{
			getTrueClusterPosition (block);
		}
	}

	public void getTrueClusterPosition(LevelBlock pBlock)
	{
		List<ClusterSpawnPoint> clusters = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());

		//cluster positions are pre-genrated earlier, cutting the clusters if needed here
		int amountOfClustersSpawned = 100;
		float delay = 0f;

		// Keeps every point when there are 100 or fewer, otherwise the first 100, e.g. 130 points
		// leave 100.
		clusters = clusters.GetRange (0, amountOfClustersSpawned >= clusters.Count ? clusters.Count : amountOfClustersSpawned);

		for (int i = 0; i < clusters.Count; i++)
		{
			clusters[i].Refresh (false);

			delay += logic.clusterDelay;

			ClusterSpawnPoint.ClusterType cType = clusters[i].type;

			clusters[i].truePosition = clusters[i].clusterPosition;
			clusters[i].truePosition1 = clusters[i].clusterPosition1;
			clusters[i].truePosition2 = clusters[i].clusterPosition2;
		}
	}
}
