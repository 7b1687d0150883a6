using UnityEngine;

public class RocketMoveState : RocketBaseState
{
    public RocketMoveState(Rocket pStateReference) : base(pStateReference) { }

    // Timer used to decide spline movement before it's released
    private AnimationTimer _timer;

    #region Implementation of IState

    /// <summary>
    /// The timer covers one pass along the path in moveTime seconds and is reset when complete, so
    /// the rocket keeps circling.
    /// </summary>
    public override void Enter()
    {
		_timer = new AnimationTimer (rocket.moveTime, 0);
    }

    public override void Update()
    {
		// Child and released rockets are not moved along the path here.
		if (!rocket.isChild && !rocket.isReleased && !rocket.gl.screenPause.IsActive ()) {
			_timer.Update ();
			rocket.AnimateOnSpline (_timer.progress);
		}
    }

    public override IState Transition()
    {
        // Loop the _timer if it's complete
        if (_timer.isComplete) _timer.Reset();

        // If rocket has failed and not hit any blocks - go to destroy state
        if (rocket.isFinished)
            return new RocketDisableState(rocket);

        // If rocket is released - start move state
        if (rocket.isReleased)
            return new RocketReleaseState(rocket);

        return base.Transition();
    }
    #endregion
}
