using UnityEngine;

/// <summary>
/// What GameLogic, BlocksCreator and the play state use of a rocket; Rocket implements it.
/// </summary>
public interface IRocket
{
	bool isFinished { get; set; }
	bool isReleased { get; set; }
	bool isCollided { get; set; }
	bool isChild { get; set; }
	bool isFocused { get; set; }
	bool isInteractionEnabled { get; set; }
	bool turnedLeft { get; set; }

	GameObject gameObject { get; }
	GameObject gameObject1 { get; }

	void Boot(Vector3[] pPath, ClusterSpawnPoint.ClusterType cType, float pDelay, float pMoveTime, float pMoveSpeed, float pRotationSpeed, float pReleaseSpeedMultiplier, float pSize, int pDepth, bool pIsChild);
	void ReBoot(bool singleRocket);
	void Release();
}
