/// <summary>
/// Contract of one state in a StateMachine. Transition returns the next state, or null to stay.
/// </summary>
public interface IState
{
	void Enter();
	void Exit();
	void Update();
	void FixedUpdate();
	IState Transition();
}
