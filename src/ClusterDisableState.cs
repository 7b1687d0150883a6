/*
 * Shrinks each dot through Hide with its random delay and time, ticks a 0.5 timer, and once it
 * completes Transition returns ClusterDestroyState.
 */
using UnityEngine;

public class ClusterDisableState : ClusterBaseState 
{
	bool _transitionComplete = false;
	AnimationTimer timer;

	public ClusterDisableState(Cluster pStateReference)
		:base(pStateReference){}

	public override void Enter()
	{
		base.Enter ();

		foreach (ClusterDot child in cluster.sprites) 
		{
			child.Hide();
		}

		timer = new AnimationTimer (0.5f, 0f);
	}
	
	public override void Exit()
	{
		base.Exit ();
	}
	
	public override void Update()
	{
		base.Update();

		// This timer advances every frame, without waiting for isInitialized.
		timer.Update ();

		if (timer.isComplete)
			_transitionComplete = true;
	}

	public override IState Transition()
	{
		if (_transitionComplete)
			return new ClusterDestroyState (cluster);

		return base.Transition ();
	}
}
