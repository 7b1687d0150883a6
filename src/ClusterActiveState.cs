/// <summary>
/// The cluster stands ready to be hit. A hit leads to the hit state; a cluster finished without a
/// hit (its block is being torn down) leads to the disable state.
/// </summary>
public class ClusterActiveState : ClusterBaseState
{
	public ClusterActiveState(Cluster pStateReference)
		: base(pStateReference) {}

	public override IState Transition()
	{
		if (cluster.isHit)
			return new ClusterHitState(cluster);

		if (cluster.isFinished)
			return new ClusterDisableState(cluster);

		return base.Transition();
	}
}
