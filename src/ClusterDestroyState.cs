/*
 * Final state after hit or disable; it adds nothing to the base state.
 */
using UnityEngine;

public class ClusterDestroyState : ClusterBaseState 
{
	public ClusterDestroyState(Cluster pStateReference)
	:base(pStateReference){}

	public override void Enter()
	{
		base.Enter ();
	}
}
