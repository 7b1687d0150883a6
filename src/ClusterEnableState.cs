/*
 * Enter re-enables the collider if present and starts every dot's Show, so the next Transition
 * already moves to ClusterActiveState.
 */
using UnityEngine;

public class ClusterEnableState : ClusterBaseState 
{
	bool _transitionComplete = false;

	public ClusterEnableState(Cluster pStateReference)
		:base(pStateReference){}

	public override void Enter()
	{
		base.Enter ();

		if (cluster.GetComponent<Collider2D> () != null) 
			cluster.GetComponent<Collider2D> ().enabled = true;

		foreach (ClusterDot child in cluster.sprites) 
		{
			child.Show ();
		}
		
		// No frame is spent waiting for the Show tweens.
		_transitionComplete = true;
	}
	
	public override void Exit()
	{
		base.Exit ();
	}
	
	public override void Update()
	{
		base.Update();
	}

	public override IState Transition()
	{
		if (_transitionComplete)
			return new ClusterActiveState (cluster);
		
		return base.Transition ();
	}
}
