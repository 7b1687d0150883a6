/// <summary>
/// Holds one current state. ChangeState exits the old state before entering the new one; Update
/// updates the state, then moves on to whatever non-null state its Transition returns.
/// </summary>
public class StateMachine
{
	public IState currentState { get; private set; }

	public void ChangeState(IState pState) {
		if (currentState != null) {
			currentState.Exit();
		}
		currentState = pState;
		if (currentState != null) {
			currentState.Enter();
		}
	}

	public void Update() {
		if (currentState == null)
			return;

		currentState.Update();

		// The state may have been replaced during its own Update; the check runs on the current one.
		if (currentState != null) {
			IState next = currentState.Transition();
			if (next != null) {
				ChangeState(next);
			}
		}
	}

	public void FixedUpdate() {
		if (currentState != null) {
			currentState.FixedUpdate();
		}
	}
}
