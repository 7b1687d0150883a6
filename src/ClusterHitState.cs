/*
 * Explodes the cluster: every dot runs Hide with explode set, shrinking without delay in 0.2, and
 * after a 0.5 timer Transition returns ClusterDestroyState.
 */
using UnityEngine;

public class ClusterHitState : ClusterBaseState 
{
	AnimationTimer timer;
	bool isActive = true;

	public ClusterHitState(Cluster pStateReference)
		:base(pStateReference){}

	public override void Enter()
	{
		base.Enter ();

		foreach (ClusterDot child in cluster.sprites) 
		{
			child.Hide(true);
		}

		timer = new AnimationTimer (0.5f, 0f);
	}

	public override void Update()
	{
		base.Update();

		timer.Update ();

		if (timer.isComplete)
			isActive = false;
	}

	public override IState Transition()
	{
		if (isActive)
			return base.Transition ();
		
		else
			return new ClusterDestroyState (cluster);
	}
}
