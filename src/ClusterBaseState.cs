/// <summary>
/// Base for cluster states; it keeps the cluster the state drives.
/// </summary>
public class ClusterBaseState : AbstractState, IState
{
	protected Cluster cluster;

	public ClusterBaseState(Cluster pStateReference)
	{
		cluster = pStateReference;
	}
}
