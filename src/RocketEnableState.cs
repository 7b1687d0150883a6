/// <summary>
/// Shows a booted rocket. It tints the inactive, ring and optional hex sprites with the background
/// manager's fadeEndColor and undoes the zero scale set while booting, then always moves on to
/// RocketMoveState.
/// </summary>
public class RocketEnableState : RocketBaseState
{
	public RocketEnableState(Rocket pStateReference) : base(pStateReference) { }
	
	#region Implementation of IState
	public override void Enter()
	{
		base.Enter();
		rocket.shipInactiveSprite.color = rocket.gl.BGManager.fadeEndColor;
		rocket.shipRing.GetComponent<UISprite> ().color = rocket.gl.BGManager.fadeEndColor;
		if (rocket.shipHex != null)
			rocket.shipHex.GetComponent<UISprite> ().color = rocket.gl.BGManager.fadeEndColor;
		rocket.gameObject.transform.localScale = UnityEngine.Vector3.one;
	}
	
	public override void Exit()
	{
		base.Exit();
	}
	
	public override IState Transition()
	{
		return new RocketMoveState(rocket);
	}
	#endregion
}
