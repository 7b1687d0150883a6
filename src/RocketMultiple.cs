using UnityEngine;

/// <summary>
/// Release counts as an immediate success. The rocket is parked at (5000, 5000) instead of
/// deactivated, and the empty OnBecameInvisible keeps that jump from reporting failure.
/// </summary>
public class RocketMultiple : Rocket {

	//custom functions
	public override void OnBecameInvisible()
	{
	}

	public override void Release ()
	{
		isFinished = true;
		isCollided = true;
		
		//dispatch onsuccess
		if(OnSuccess != null) OnSuccess(this);

		// Dispatch trigger event
		base.Release ();

		//remove fromscene
		Vector3 pos = transform.position;
		pos.Set (5000, 5000, pos.z);
		transform.position = pos;



	}

}
