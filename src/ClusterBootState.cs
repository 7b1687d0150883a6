/*
 * First cluster state: Enter disables the collider and starts a timer, Update advances it only
 * once the cluster is initialized, then Transition moves to ClusterEnableState.
 */
using UnityEngine;

public class ClusterBootState : ClusterBaseState 
{
    private AnimationTimer _timer;

    public ClusterBootState(Cluster pStateReference)
        : base(pStateReference) {}

    public override void Enter()
    {
        base.Enter();

        if (cluster.GetComponent<Collider2D> () != null) {			
			cluster.GetComponent<Collider2D> ().enabled = false;
		}

        // The first timer argument is 0.6 times the cluster delay, so delay 1.5 gives 0.9.
        _timer = new AnimationTimer(0.6f*cluster.delay, 0f);
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override void Update()
    {        
        if (_timer.isComplete)
            return;

        if (cluster.isInitialized)
        {
            _timer.Update();
        }
    }

    public override IState Transition()
    {
        if (_timer.isComplete)
        {
            return new ClusterEnableState(cluster);
        }

        return base.Transition();
    }
}
