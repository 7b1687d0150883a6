/// <summary>
/// Final state: it marks the rocket finished and deactivates its GameObject, and it does not
/// override Transition.
/// </summary>
public class RocketDestroyState : RocketBaseState
{
	public RocketDestroyState(Rocket pStateReference) : base(pStateReference) { }

	#region Implementation of IState
	public override void Enter()
	{
		base.Enter();
		rocket.isFinished = true;
		rocket.gameObject.SetActive(false);
	}
	#endregion
}
