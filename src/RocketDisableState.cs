/*
 * Takes a finished rocket out of play before RocketDestroyState. A collided rocket goes straight
 * on, and any other rocket first shrinks to nothing.
 */
using UnityEngine;

public class RocketDisableState : RocketBaseState
{
	private bool _transitionComplete;

	public RocketDisableState(Rocket pStateReference) : base(pStateReference) { }

	#region Implementation of IState
	public override void Enter()
	{
		base.Enter();
		_transitionComplete = false;
		if(rocket.isCollided)
		{
			_transitionComplete = true;
		}else{
			// The 0.2 second shrink tween sets the flag from its onFinished callback, so
			// Transition waits until the tween ends.
			TweenScale scale = TweenScale.Begin( rocket.gameObject, 0.2f, Vector3.zero);
			EventDelegate.Set(scale.onFinished, delegate() { _transitionComplete = true; });
		}
	}

	public override IState Transition()
	{
		if(_transitionComplete)
		{
			return new RocketDestroyState(rocket);
		}
		
		return base.Transition();
	}
	#endregion
}
