/// <summary>
/// Base of every state: each step does nothing and Transition returns null, so a state stays
/// until a subclass says otherwise.
/// </summary>
public abstract class AbstractState : IState
{
	public virtual void Enter() {
	}

	public virtual void Exit() {
	}

	public virtual void Update() {
	}

	public virtual void FixedUpdate() {
	}

	public virtual IState Transition() {
		return null;
	}
}
