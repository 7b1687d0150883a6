using UnityEngine;

/// <summary>
/// A behaviour that drives its state machine once a frame. The machine may be built late (GameLogic
/// builds it at the end of Start), so Update skips until it exists.
/// </summary>
public abstract class AbstractStateMachineHolder : MonoBehaviour
{
	public StateMachine statemachine;

	public virtual void Update() {
		if (statemachine != null) {
			statemachine.Update();
		}
	}

}
