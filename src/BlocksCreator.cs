/*
 * Spawns the clusters and rockets of a level block from the ClusterSpawnPoint children under it.
 * There are two forms: coroutines that spread the work over frames (CreateContent, SpawnClusters,
 * SpawnRockets), and immediate versions (CreateContent2, SpawnClusters2, SpawnRockets2) that
 * Create uses. Each spawned object is fetched from ResourcePool by prefab name and booted with a
 * delay, its spawn type and a depth value from depthCounter, which Create resets to 5. The objects
 * are collected into the clusterList and rocketList held by the shared GameLogic, which also
 * supplies timing, speed and letter data. Clusters are spawned before rockets, and afterwards
 * every rocket is set to ignore collisions with the others.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BlocksCreator : MonoBehaviour {
	
	/// <summary>
	/// Shared game state found in Start: the source of delays, speeds, limits, the active block and
	/// the cluster and rocket lists these methods fill.
	/// </summary>
	private GameLogic logic;
	/// <summary>
	/// Depth given to each spawned cluster or rocket in spawn order; Create resets it to 5 and both
	/// spawn paths keep counting up from there.
	/// </summary>
	private int depthCounter;
	
	private void Start() 
	{
		// Looks up the scene's GameLogic once; every other method reads through it, so calls made
		// before Start would find logic null.
		logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		setDefault();
	}

	/// <summary>
	/// Sets the local rotation to -90 degrees about Vector3.back, which equals +90 degrees about
	/// +Z, replacing any earlier local rotation; setDefault undoes it.
	/// </summary>
	public void setTV()
	{
		gameObject.transform.localRotation = Quaternion.AngleAxis(-90f, Vector3.back);
	}

	/// <summary>
	/// A zero angle about any axis is the identity, so this clears whatever setTV applied.
	/// </summary>
	public void setDefault()
	{
		gameObject.transform.localRotation = Quaternion.AngleAxis(0f, Vector3.back);
	}
	
	/// <summary>
	/// Restarts depths at 5 for each build, so the first spawned cluster gets depth 5 and every
	/// later cluster or rocket one more, then builds the whole level within this frame.
	/// </summary>
	public void Create()
	{
		depthCounter = 5;
		CreateContent2();
	}
	
	/// <summary>
	/// Coroutine form of CreateContent2: yielding on each StartCoroutine makes rockets wait until
	/// all clusters exist, and Show and PushGameLevelBegin run only after both, which can be
	/// several frames later since each spawn point takes a frame.
	/// </summary>
	private IEnumerator CreateContent()
	{
		logic.ShowHUD();
		logic.blockActive.Enable();
		yield return StartCoroutine(SpawnClusters(logic.blockActive));
		yield return StartCoroutine(SpawnRockets(logic.blockActive));
		logic.blockActive.Show();
		
		logic.PushGameLevelBegin();
	}

	/// <summary>
	/// Same order as the coroutine version, done in one call. Clusters go first so they take the
	/// lower depth values, and the block is shown and the level begin is pushed only once both
	/// lists are filled. Letters are read from logic.blockActive, which is also the block passed in
	/// here, so spawn point i and letter index i line up.
	/// </summary>
	public void CreateContent2()
	{
		logic.ShowHUD();
		logic.blockActive.Enable();
		SpawnClusters2(logic.blockActive);
		SpawnRockets2(logic.blockActive);
		logic.blockActive.Show();
		
		logic.PushGameLevelBegin();
	}

	/// <summary>
	/// Coroutine form of SpawnRockets2 that yields after each spawn point. Unlike SpawnClusters, it
	/// puts no cap on the number of spawn points used.
	/// </summary>
	public IEnumerator SpawnRockets(LevelBlock pBlock)
	{
		// A new list replaces the old one, so rocket references from an earlier level are dropped
		// here.
		logic.rocketList = new List<IRocket>();
		
		// Every rocket starts at the same spot: two units along the block's up direction from the
		// first path point.
		Vector3 spawnPosition 	= pBlock.path[0] + pBlock.transform.up * 2;
		// Speed scales with path length: for example, Distance 10, default speed 0.5 and
		// speedOffset 1.2 give 6.
		float rocketSpeed 		= pBlock.Distance * logic.rocketMoveSpeedDefault * pBlock.speedOffset;
		float rocketSize 		= 1;
		float rotationSpeed 	= 1;
		rotationSpeed 			= pBlock.rotationSpeed;
		
		List<ClusterSpawnPoint>	items = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());
		for(int i = 0; i < items.Count; i++)
		{
			// Delays are spaced by point index rather than accumulated: with rocketDelay 0.5 the
			// third point (i = 2) gets 1.0, and every part of a multiple rocket shares its point's
			// delay.
			float pDelay 			  = i * logic.rocketDelay;
			ClusterSpawnPoint.ClusterType cType = items[i].type;
			IRocket rocket;
			// Double and Tripple points get a holder from the 'Rocket Double' or 'Rocket Tripple'
			// prefab plus two or three single rockets, each booted with the last flag true; the
			// holder itself is booted after the branch like an ordinary rocket.
			if(items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate ||
			   items[i].type == ClusterSpawnPoint.ClusterType.TrippleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				string multiplePrefabString = items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate 
					? "Rocket Double" 
						: "Rocket Tripple";
				
				int noOfParts = items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate 
					? 2 
						: 3;
				
				GameObject newMultipleRocket = ResourcePool.Fetch(multiplePrefabString, spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newMultipleRocket.GetComponent<RocketMultiple>();
				for(int ii = 0; ii < noOfParts; ii ++)
				{
					GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
					IRocket rocketSingle = newRocket.GetComponent<Rocket>();
					rocketSingle.Boot
					(
						pBlock.path, 
						cType, 
						pDelay, 
						rocketSpeed, 
						logic.rocketReleaseSpeedRelease, 
						rotationSpeed, 
						logic.rocketReleaseSpeedMultiplier, 
						rocketSize, 
						depthCounter++,
						true
					);
					logic.rocketList.Add(rocketSingle);
				}
				
			}
			
			else if(items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   items[i].type == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				// Text Double and Tripple points build the same holder-plus-parts set as the
				// branch above.
				string multiplePrefabString = items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate 
					? "Rocket Double" 
						: "Rocket Tripple";

				int noOfParts = items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate 
					? 2 
						: 3;

				GameObject newMultipleRocket = ResourcePool.Fetch(multiplePrefabString, spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newMultipleRocket.GetComponent<RocketMultiple>();
				for(int ii = 0; ii < noOfParts; ii ++)
				{
					GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
					IRocket rocketSingle = newRocket.GetComponent<Rocket>();
					rocketSingle.Boot
					(
						pBlock.path, 
						cType, 
						pDelay, 
						rocketSpeed, 
						logic.rocketReleaseSpeedRelease, 
						rotationSpeed, 
						logic.rocketReleaseSpeedMultiplier, 
						rocketSize, 
						depthCounter++,
						true
					);
					logic.rocketList.Add(rocketSingle);
				}
				
			}
			else
			{
				GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newRocket.GetComponent<Rocket>();

				// For 90-degree text points, a non-zero sideflip90DegreeRocket sets turnedLeft,
				// and this happens before Boot runs below.
				if(cType == ClusterSpawnPoint.ClusterType.TextCluster90Degree)
				{
					if(items[i].sideflip90DegreeRocket != 0)
				    {
						rocket.turnedLeft = true;
					}
					else
					{
						rocket.turnedLeft = false;
					}
				}
			}
			
			

			// Boots the object the branch chose with the last flag false. A Double point therefore
			// adds three entries to rocketList (two parts, then the holder) and a Tripple point
			// adds four.
			rocket.Boot
			(
				pBlock.path, 
				cType, 
				pDelay, 
				rocketSpeed, 
				logic.rocketReleaseSpeedRelease, 
				rotationSpeed, 
				logic.rocketReleaseSpeedMultiplier, 
				rocketSize, 
				depthCounter++,
				false
			);
			logic.rocketList.Add(rocket);
			
			// Returns control so the next spawn point is handled on the following frame.
			yield return null;			
		}
		
		// Visits every ordered pair of distinct rockets, so n rockets make n·(n−1) IgnoreCollision
		// calls, with each pair done twice; listed rocket colliders then no longer collide with
		// one another.
		for(int i = 0; i < logic.rocketList.Count; i++) 
		{
			IRocket rocket1 = logic.rocketList[i];

			for(int j = 0; j < logic.rocketList.Count; j++) 
			{
				IRocket rocket2 = logic.rocketList[j];
				if(rocket1 != rocket2)
				{
					Physics2D.IgnoreCollision(rocket1.gameObject.GetComponent<BoxCollider2D>(), rocket2.gameObject.GetComponent<BoxCollider2D>());
				}
			}
		}
		
		yield return null;
	}
	
	
	
	/// <summary>
	/// Coroutine form of cluster spawning. It reads clusterPosition and clusterSize, handles one
	/// spawn point per frame, and gives each first piece a fixed angle instead of countering the
	/// block's rotation.
	/// </summary>
	public IEnumerator SpawnClusters(LevelBlock pBlock)
	{
		logic.clusterList 	= new List<Cluster>();
		List<ClusterSpawnPoint>	items = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());
		
		// Only as many spawn points as there are remaining rocket slots are used: rocketLimit 10
		// and rocketHits 7 keep the first 3. If rocketHits exceeds rocketLimit, the count is
		// negative and GetRange throws ArgumentOutOfRangeException.
		int maxAmount       = logic.rocketLimit - logic.rocketHits; 
		float pDelay 		= 0;
		
		items = items.GetRange(0, items.Count <= maxAmount ? items.Count : maxAmount);
		
		for(int i = 0; i < items.Count; i++)
		{
			items[i].Refresh(false);
			// The delay accumulates and is raised before the first piece: with clusterDelay 0.2, a
			// Tripple first point boots at 0.2, 0.4 and 0.6, and the next point starts at 0.8.
			pDelay += logic.clusterDelay;
			int pSize 							= items[i].clusterSize;
			ClusterSpawnPoint.ClusterType cType = items[i].type;
			Vector3 spawnPosition 				= items[i].clusterPosition;

			GameObject instantiatedItem;
			// Single-letter text clusters put the whole text for index i on every label of the
			// prefab.
			if(cType == ClusterSpawnPoint.ClusterType.TextCluster || cType == ClusterSpawnPoint.ClusterType.TextCluster90Degree)
			{
				instantiatedItem = ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					Debug.Log("block used for text: " + logic.blockActive.getLevelWord());
					Debug.Log("letter used: " + logic.blockActive.getClusterText(i));
					child.text = logic.blockActive.getClusterText(i);
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();
			}
			else if (cType == ClusterSpawnPoint.ClusterType.TextCluster2Letters || cType == ClusterSpawnPoint.ClusterType.TextCluster3Letters)
			{
				// Labels are filled in the order GetComponentsInChildren returns them, and those
				// past the text's length are blanked, so text 'AB' on three labels gives A, B and
				// an empty label.
				instantiatedItem = ResourcePool.Fetch("TextClusterMulti", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				int j = 0;
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					if(logic.blockActive.getClusterText(i).Length > j)
					{
						child.text = logic.blockActive.getClusterLetter(i, j);
					}
					else
					{
						child.text = "";
					}
					j++;
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();
			}

			else if(cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				// Only letter 0 goes on the first piece; letters 1 and 2 go to the extra pieces
				// spawned further down.
				instantiatedItem = ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 0);
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();
			}

			else
			{
				// Plain clusters pick their prefab by size, so clusterSize 3 fetches 'Cluster 3'.
				instantiatedItem = ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
			}
			// Snaps the first piece's local position to whole units with a flat Z, so (2.6, -1.4,
			// 3) becomes (3, -1, 0); the extra pieces below are not snapped.
			Vector3 pos 				= instantiatedItem.transform.localPosition;
			pos.x						= Mathf.Round(pos.x);
			pos.y						= Mathf.Round(pos.y);
			pos.z						= 0;
			instantiatedItem.transform.localPosition = pos;
			
			// Either branch leaves the first piece at local Euler angles (0, 0, 270), because Set
			// overwrites all three values read from this object's transform.
			if(cType == ClusterSpawnPoint.ClusterType.TextCluster3Letters)
			{
				Vector3 rot = transform.localEulerAngles;
				rot.Set(0,0,270);
				instantiatedItem.transform.localEulerAngles = rot;
			}
			else
			{
				Vector3 rot = transform.localEulerAngles;
				rot.Set(0,0,270);
				instantiatedItem.transform.localEulerAngles = rot;
			}
			// One depthCounter serves both clusters and rockets, so each spawned piece gets a
			// distinct depth.
			Cluster cluster = instantiatedItem.GetComponent<Cluster>();
			cluster.Boot(pDelay, cType, pSize, depthCounter++);
			logic.clusterList.Add(cluster);
			
			// Double and Tripple points add a second plain cluster at clusterPosition1, one
			// clusterDelay later, with the same type and size as the first.
			if(cType == ClusterSpawnPoint.ClusterType.DoubleNormal || cType == ClusterSpawnPoint.ClusterType.DoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TrippleNormal || cType == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition1;
				instantiatedItem 			= ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}
			
			// Tripple adds a third piece at clusterPosition2; the Double block above also matches
			// Tripple types, so it has already added the second.
			if(cType == ClusterSpawnPoint.ClusterType.TrippleNormal || cType == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition2;
				instantiatedItem 			= ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}

			// Text Double and Tripple points add a second text piece showing letter 1, and Tripple
			// adds a third with letter 2 below; these extra pieces get their labels set but are
			// not snapped or rotated.
			if(cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition1;
				instantiatedItem 			= ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 1);
				}
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}

			if(cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition2;
				instantiatedItem 			= ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 2);
				}
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}
			yield return null;
		}
		yield return null;
	}
	
	/// <summary>
	/// Immediate form of SpawnRockets, with the same prefabs, delays, depth order and collision
	/// setup, all finished within the call.
	/// </summary>
	public void SpawnRockets2(LevelBlock pBlock)
	{
		logic.rocketList = new List<IRocket>();
		
		Vector3 spawnPosition 	= pBlock.path[0] + pBlock.transform.up * 2;
		float rocketSpeed 		= pBlock.Distance * logic.rocketMoveSpeedDefault * pBlock.speedOffset;
		float rocketSize 		= 1;
		float rotationSpeed 	= 1;
		rotationSpeed 			= pBlock.rotationSpeed;
		
		List<ClusterSpawnPoint>	items = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());
		for(int i = 0; i < items.Count; i++)
		{
			float pDelay 			  = i * logic.rocketDelay;
			ClusterSpawnPoint.ClusterType cType = items[i].type;
			IRocket rocket;
			
			if(items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate ||
			   items[i].type == ClusterSpawnPoint.ClusterType.TrippleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				string multiplePrefabString = items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate 
					? "Rocket Double" 
						: "Rocket Tripple";
				
				int noOfParts = items[i].type == ClusterSpawnPoint.ClusterType.DoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.DoubleRotate 
					? 2 
						: 3;
				
				GameObject newMultipleRocket = ResourcePool.Fetch(multiplePrefabString, spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newMultipleRocket.GetComponent<RocketMultiple>();
				for(int ii = 0; ii < noOfParts; ii ++)
				{
					GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
					IRocket rocketSingle = newRocket.GetComponent<Rocket>();
					rocketSingle.Boot
					(
						pBlock.path, 
						cType, 
						pDelay, 
						rocketSpeed, 
						logic.rocketReleaseSpeedRelease, 
						rotationSpeed, 
						logic.rocketReleaseSpeedMultiplier, 
						rocketSize, 
						depthCounter++,
						true
						);
					logic.rocketList.Add(rocketSingle);
				}
				
			}
			
			
			else if(items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   items[i].type == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				string multiplePrefabString = items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate 
					? "Rocket Double" 
						: "Rocket Tripple";

				int noOfParts = items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || items[i].type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate 
					? 2 
						: 3;

				GameObject newMultipleRocket = ResourcePool.Fetch(multiplePrefabString, spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newMultipleRocket.GetComponent<RocketMultiple>();
				for(int ii = 0; ii < noOfParts; ii ++)
				{
					GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
					IRocket rocketSingle = newRocket.GetComponent<Rocket>();
					rocketSingle.Boot
					(
						pBlock.path, 
						cType, 
						pDelay, 
						rocketSpeed, 
						logic.rocketReleaseSpeedRelease, 
						rotationSpeed, 
						logic.rocketReleaseSpeedMultiplier, 
						rocketSize, 
						depthCounter++,
						true
						);
					logic.rocketList.Add(rocketSingle);
				}
				
			}
			else
			{
				GameObject newRocket = ResourcePool.Fetch("Rocket", spawnPosition, Quaternion.identity, pBlock.transform);
				rocket = newRocket.GetComponent<Rocket>();

				if(cType == ClusterSpawnPoint.ClusterType.TextCluster90Degree)
				{
					if(items[i].sideflip90DegreeRocket != 0)
					{
						rocket.turnedLeft = true;
					}
					else
					{
						rocket.turnedLeft = false;
					}
				}
			}
			
			
			
			// Holder or single rocket, booted with the last flag false after any parts have been
			// booted and listed.
			rocket.Boot
			(
				pBlock.path, 
				cType, 
				pDelay, 
				rocketSpeed, 
				logic.rocketReleaseSpeedRelease, 
				rotationSpeed, 
				logic.rocketReleaseSpeedMultiplier, 
				rocketSize, 
				depthCounter++,
				false
				);
			logic.rocketList.Add(rocket);
		}
		
		// Applies the same pairwise collision exclusion as the coroutine version to the finished
		// list.
		for(int i = 0; i < logic.rocketList.Count; i++) 
		{
			IRocket rocket1 = logic.rocketList[i];
			
			for(int j = 0; j < logic.rocketList.Count; j++) 
			{
				IRocket rocket2 = logic.rocketList[j];
				if(rocket1 != rocket2)
				{
					Physics2D.IgnoreCollision(rocket1.gameObject.GetComponent<BoxCollider2D>(), rocket2.gameObject.GetComponent<BoxCollider2D>());
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Immediate cluster spawning that differs from SpawnClusters in several ways. It uses spawn
	/// points up to a fixed 100, reads truePosition for first pieces and sets the size to 0. It
	/// also adjusts positions for one display size and turns text pieces against the block's
	/// rotation.
	/// </summary>
	public void SpawnClusters2(LevelBlock pBlock)
	{
		logic.clusterList 	= new List<Cluster>();
		List<ClusterSpawnPoint>	items = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());
		
		// A fixed cap: a block with 120 spawn points uses only the first 100, and one with fewer
		// uses all of them.
		int maxAmount       = 100; 
		float pDelay 		= 0;
		
		items = items.GetRange(0, items.Count <= maxAmount ? items.Count : maxAmount);
		
		for(int i = 0; i < items.Count; i++)
		{
			items[i].Refresh(false);
			pDelay += logic.clusterDelay;
			// Because the size is always 0 here, every plain cluster uses the 'Cluster 0' prefab
			// and Boot receives size 0.
			int pSize 							= 0;
			ClusterSpawnPoint.ClusterType cType = items[i].type;
			// getTrueClusterPosition fills truePosition. The extra plain pieces use
			// clusterPosition1 and clusterPosition2, and the extra text pieces use truePosition1
			// and truePosition2.
			Vector3 spawnPosition 				= items[i].truePosition;

			// The spawn position goes through the placement helper only when the first display's
			// system height and width both fall inside these fixed ranges, and the same test
			// repeats for every extra piece. Using & on bools evaluates both sides but gives the
			// same result as &&.
			if(Display.displays[0].systemHeight >= 2430 &  Display.displays[0].systemHeight <= 2440 && Display.displays[0].systemWidth >= 1120 &  Display.displays[0].systemWidth <= 1140)
			{
				spawnPosition 						= iPhoneXPlacementFix(spawnPosition);
			}
			GameObject instantiatedItem;
			if(cType == ClusterSpawnPoint.ClusterType.TextCluster || cType == ClusterSpawnPoint.ClusterType.TextCluster90Degree
				|| cType == ClusterSpawnPoint.ClusterType.TextClusterRotate)
			{
				instantiatedItem = ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterText(i);
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();

				// Sets the text's local Z to 360 minus the block's Z, keeping X and Y: a block at
				// Z 90 gives the text 270, and 90 + 270 makes a full turn, so the block's Z
				// rotation is cancelled for the text.
				Vector3 rot = pBlock.transform.localRotation.eulerAngles;
				rot.Set(rot.x, rot.y, 360 - rot.z);
				instantiatedItem.transform.localEulerAngles = rot;
			}
			else if (cType == ClusterSpawnPoint.ClusterType.TextCluster2Letters || cType == ClusterSpawnPoint.ClusterType.TextCluster3Letters)
			{
				// Labels beyond the text length are blanked, as in SpawnClusters.
				instantiatedItem = ResourcePool.Fetch("TextClusterMulti", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				int j = 0;
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					if(logic.blockActive.getClusterText(i).Length > j)
					{
						child.text = logic.blockActive.getClusterLetter(i, j);
					}
					else
					{
						child.text = "";
					}
					j++;
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();
				Vector3 rot = pBlock.transform.localRotation.eulerAngles;
				Debug.Log("rotation of level: " + rot);
				rot.Set(rot.x, rot.y, 360 - rot.z);
				Debug.Log("rotation for adjustment: " + rot);
				instantiatedItem.transform.localEulerAngles = rot;
			}
			else if(cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				// Shows letter 0 here; letters 1 and 2 go to extra pieces at truePosition1 and
				// truePosition2 further down, and those pieces get no counter-rotation.
				instantiatedItem = ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				instantiatedItem.GetComponent<Cluster>().copyLetterValues(items[i]);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 0);
				}
				instantiatedItem.GetComponent<Cluster>().changeLetterTransform();
				Vector3 rot = pBlock.transform.localRotation.eulerAngles;
				Debug.Log("rotation of level: " + rot);
				rot.Set(rot.x, rot.y, 360 - rot.z);
				Debug.Log("rotation for adjustment: " + rot);
				instantiatedItem.transform.localEulerAngles = rot;
			}

			else
			{
				instantiatedItem = ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
			}
			// Only the first piece of each spawn point is snapped to whole units with Z set to 0.
			// The extra parts fetched below keep their positions unrounded.
			Vector3 pos 				= instantiatedItem.transform.localPosition;
			pos.x						= Mathf.Round(pos.x);
			pos.y						= Mathf.Round(pos.y);
			pos.z						= 0;
			instantiatedItem.transform.localPosition = pos;
			
			// Boots the first piece with the running delay and the next depth value.
			Cluster cluster = instantiatedItem.GetComponent<Cluster>();
			cluster.Boot(pDelay, cType, pSize, depthCounter++);
			logic.clusterList.Add(cluster);
			
			// Extra plain pieces for Double and Tripple use clusterPosition1 and clusterPosition2,
			// each checked against the display size. This block also runs for Tripple types, so a
			// Tripple point gets both extra pieces.
			if(cType == ClusterSpawnPoint.ClusterType.DoubleNormal || cType == ClusterSpawnPoint.ClusterType.DoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TrippleNormal || cType == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition1;
				if(Display.displays[0].systemHeight >= 2430 &  Display.displays[0].systemHeight <= 2440 && Display.displays[0].systemWidth >= 1120 &  Display.displays[0].systemWidth <= 1140)
				{
					spawnPosition = iPhoneXPlacementFix(spawnPosition);
				}
				instantiatedItem 			= ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}
			
			if(cType == ClusterSpawnPoint.ClusterType.TrippleNormal || cType == ClusterSpawnPoint.ClusterType.TrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].clusterPosition2;
				if(Display.displays[0].systemHeight >= 2430 &  Display.displays[0].systemHeight <= 2440 && Display.displays[0].systemWidth >= 1120 &  Display.displays[0].systemWidth <= 1140)
				{
					spawnPosition = iPhoneXPlacementFix(spawnPosition);
				}
				instantiatedItem 			= ResourcePool.Fetch("Cluster " + pSize, spawnPosition, Quaternion.identity, pBlock.transform);
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}

			// Extra text pieces show letters 1 and 2 of the point's text, each booted one
			// clusterDelay after the previous piece.
			if(cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
			   cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].truePosition1;
				if(Display.displays[0].systemHeight >= 2430 &  Display.displays[0].systemHeight <= 2440 && Display.displays[0].systemWidth >= 1120 &  Display.displays[0].systemWidth <= 1140)
			   	{
					spawnPosition = iPhoneXPlacementFix(spawnPosition);
				}
				instantiatedItem 			= ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 1);
				}
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}

			if(cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal || cType == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate)
			{
				pDelay += logic.clusterDelay;
				spawnPosition   = items[i].truePosition2;
				if(Display.displays[0].systemHeight >= 2430 &  Display.displays[0].systemHeight <= 2440 && Display.displays[0].systemWidth >= 1120 &  Display.displays[0].systemWidth <= 1140)
				{
					spawnPosition = iPhoneXPlacementFix(spawnPosition);
				}
				instantiatedItem 			= ResourcePool.Fetch("TextCluster", spawnPosition, Quaternion.identity, pBlock.transform);
				foreach(UILabel child in instantiatedItem.GetComponentsInChildren<UILabel>())
				{
					child.text = logic.blockActive.getClusterLetter(i, 2);
				}
				cluster 					= instantiatedItem.GetComponent<Cluster>();
				cluster.Boot(pDelay, cType, pSize, depthCounter++);
				logic.clusterList.Add(cluster);
			}
		}
	}

	/// <summary>
	/// Divides X and Y by fixed factors and leaves Z alone, so (2.39726, 2.5456886, 0) becomes (2,
	/// 2, 0).
	/// </summary>
	public Vector3 iPhoneXPlacementFix(Vector3 oldPlacement)
	{
		Vector3 returnVector3 = oldPlacement;
		float fixX = 1.19863f;
	    float fixY = 1.2728443f;
		returnVector3.Set(returnVector3.x/fixX, returnVector3.y/fixY, returnVector3.z);
		
		return returnVector3;
	}

	/// <summary>
	/// Refreshes up to 100 spawn points and copies each one's clusterPosition into truePosition,
	/// which SpawnClusters2 then uses as the first piece's spawn spot. It spawns nothing and
	/// changes only the spawn points.
	/// </summary>
	public void getTrueClusterPosition(LevelBlock pBlock)
	{
		List<ClusterSpawnPoint>	items = new List<ClusterSpawnPoint>(pBlock.GetComponentsInChildren<ClusterSpawnPoint>());

		int maxAmount       = 100; 
		float pDelay 		= 0;

		items = items.GetRange(0, items.Count <= maxAmount ? items.Count : maxAmount);

		for(int i = 0; i < items.Count; i++)
		{
			items[i].Refresh(false);
			pDelay += logic.clusterDelay;
			ClusterSpawnPoint.ClusterType cType = items[i].type;
			items[i].truePosition  = items[i].clusterPosition;
		}
	}

	public void resetAllLetters()
	{
		foreach(Cluster cluster in logic.clusterList)
		{
			
		}

	}
	// to allow sorting in list
	private int CompareByProgressFrom(ClusterSpawnPoint pItem1, ClusterSpawnPoint pItem2)
	{
		// Gives a negative result when the first item's progressFrom is smaller, so List.Sort with
		// this Comparison orders items by ascending progressFrom.
		return pItem1.progressFrom.CompareTo(pItem2.progressFrom);
	}
	
}
