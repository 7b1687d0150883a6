/// <summary>
/// Base for rocket states; it keeps the rocket the state drives.
/// </summary>
public class RocketBaseState : AbstractState, IState
{
    // Reference to main class Rocket
    protected Rocket rocket;

    public RocketBaseState(Rocket pStateReference)
    {
        rocket = pStateReference;
    }

    public override void Enter()
    {
        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
    }
}
