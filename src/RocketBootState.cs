/*
 * Boot state, entered from Rocket.Boot and ReBoot. It hides the rocket at zero scale with its
 * colliders off and waits out the rocket's delay, then hands over to RocketEnableState.
 */
using UnityEngine;

public class RocketBootState : RocketBaseState
{
	private AnimationTimer _timer;
	private bool forceComplete = false;
	
	public RocketBootState(Rocket pStateReference) : base(pStateReference) { }
	
	#region Implementation of IState
	public override void Enter()
	{
		rocket.SetColliders(false);
		rocket.transform.localScale = Vector3.zero;
		// Child rockets skip the wait and move on at the next Transition check.
		if (rocket.isChild) {
			forceComplete = true;
		}

		_timer = new AnimationTimer(rocket.delay, 0);
	}
	
	public override void Update()
	{
		// The delay only counts while the rocket is initialized and the pause screen is not
		// active.
		if (_timer.isComplete)
			return;
		
		// Update timer (this moves the rocket)
		if (rocket.isInitialized && !rocket.gl.screenPause.IsActive()) _timer.Update();
	}

	public override IState Transition()
	{
		if (_timer.isComplete || forceComplete)
		{
			return new RocketEnableState(rocket);
		}
		
		return base.Transition();
	}
	#endregion
}
