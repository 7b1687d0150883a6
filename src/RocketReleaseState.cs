/*
 * Flight state after release. It wakes the rigidbody, enables every child collider and moves the
 * rocket each physics step. Once the rocket is finished, by a cluster hit or by leaving the
 * screen, it hands over to RocketDisableState.
 */
using UnityEngine;

public class RocketReleaseState : RocketBaseState
{
    public RocketReleaseState(Rocket pStateReference) : base(pStateReference) { }

    #region Implementation of IState

    public override void Enter()
    {
        // Wakeup rigid body
        rocket.GetComponent<Rigidbody2D>().WakeUp();

        // Activate colliders
        rocket.SetColliders(true);

        rocket.isReleased = true;
    }

    public override void Update()
    {
    }

    public override void FixedUpdate()
    {
        // Move steps along -transform.right at a fixed speed.
        rocket.Move();
    }

    public override IState Transition()
    {
        if (rocket.isFinished)
        {
            return new RocketDisableState(rocket);
        }

        return base.Transition();
    }
    #endregion
}
