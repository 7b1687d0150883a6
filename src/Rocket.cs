using UnityEngine;

/// <summary>
/// Driven by a StateMachine created in Boot. Update and FixedUpdate only forward to it, so the
/// rocket does nothing until Boot has run.
/// </summary>
public class Rocket : MonoBehaviour, IRocket
{
	// Ugly inspector vars
	public typeRocketDefault _rocketType = new typeRocketDefault();
	public GameObject shipActive;
	public GameObject shipInactive;
	public GameObject shipRing;
	public GameObject shipHex;
    public UISprite shipActiveSprite;
    public UISprite shipInactiveSprite;
	
	// Delegates
	// ACTION TYPE
	public delegate void OnRocketDelegate(Rocket pRocket);
	public OnRocketDelegate OnTrigger;
	public OnRocketDelegate OnSuccess;
	public OnRocketDelegate OnFailed;

	public enum typeRocketDefault
	{
		Normal = 0,
		Double = 1,
		Tripple = 2
	}

	private StateMachine statemachine;

	[HideInInspector] public bool isInitialized = false; // Has it been initialized?
	[HideInInspector] public float delay = 0; // Delay to stand still
	[HideInInspector] public float moveSpeed = 0; // Speed of constant movement
	[HideInInspector] public float moveTime = 0;  // Time that rocket stands still and moves in circular motions
	[HideInInspector] public float rotationSpeed = 0; // Speed of rotation when circular moving
	[HideInInspector] public ClusterSpawnPoint.ClusterType type = ClusterSpawnPoint.ClusterType.Normal;

	public bool isReleased { get; set; } // Determines state if we should move towards cluster
	public bool isInteractionEnabled { get; set; }	// Determines if the ship accepts input from its rotate movement
	public bool isFinished { get; set; } // Is the rocket finished or not
	public bool isCollided { get; set; } // Is the rocket damaged (false = has not collided or hit somehting, true = has hit block)
	public int clusterSize { get; private set; } // Size of broken cluster when rocket hits cluster
	public bool isChild { get; set; } // Indicates if the rocket is a child rocket spawned from a multi cluster
	public bool turnedLeft { get; set; }

	private string path; // Resource path (set by external source when spawning)
	
	public typeRocketDefault rocketType { 
		get { return _rocketType; }
	}

	// Focus is focus for the rocket
	protected bool _isFocused;
	protected bool _isChild;

	public virtual bool isFocused {
		
		get { return _isFocused; }
		// Focus or release shows the active graphic. The ring shows only for the rotate cluster
		// types and the hex only for TextCluster90Degree, and only before release.
		set {
			_isFocused = value;

			// Swap graphics
            shipActive.SetActive(value || isReleased);
            shipInactive.SetActive(!value && !isReleased);
			shipRing.SetActive((
                (type == ClusterSpawnPoint.ClusterType.Rotate || 
                type == ClusterSpawnPoint.ClusterType.DoubleRotate || 
                type == ClusterSpawnPoint.ClusterType.TrippleRotate ||
                type == ClusterSpawnPoint.ClusterType.TextClusterRotate ||
                type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
                type == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate) && !isReleased));

			if (shipHex != null) {
				shipHex.SetActive (type == ClusterSpawnPoint.ClusterType.TextCluster90Degree && !isReleased);
			}
		}
	}

	public GameObject gameObject1 {
		get { return gameObject; }
	}

	private Vector3[] _path; // Spline path nodes
	[HideInInspector]
	public UISprite[] sprites;
	public UISprite activeDot;
	public UISprite InActiveDot;
	public GameLogic gl;
	[HideInInspector]
	public float moveReleaseSpeedMultiplier = 0.0001f;
	[HideInInspector]
	public float size = 1f;

	/// <summary>
	/// Do setup before object boot
	/// </summary>
	private void Awake()
	{
		// Find all sprites in object
		sprites = GetComponentsInChildren<UISprite>();

		// Adjust to device
		MakePixelPerfect();

		// Make sure the rigidbody is completely asleep
		GetComponent<Rigidbody2D>().Sleep();

		// Found once here. Boot and the states read gl.BGManager and gl.screenPause, so a
		// GameLogic must exist in the scene before rockets wake.
		gl = FindObjectOfType (typeof(GameLogic)) as GameLogic;
	}

	/// <summary>
	/// Inform rocket to boot up
	/// </summary>
	public virtual void Boot(Vector3[] pPath, ClusterSpawnPoint.ClusterType cType, float pDelay, float pMoveTime, float pMoveSpeed, float pRotationSpeed, float pReleaseSpeedMultiplier, float pSize, int pDepth, bool pIsChild)
	{
		// Set variables
		_path = pPath;
		type = cType;

		// Reset variables
		isReleased = false;
		isFinished = false;
		isInteractionEnabled = false;
		// This setter reads type and isReleased, so both must be assigned before it, as they are
		// above.
		isFocused = false;
		isInitialized = false; 
		isCollided = false;

		// Make sure the rigidbody is completely asleep
		GetComponent<Rigidbody2D>().Sleep();

		// Set variables
		delay = pDelay; 
		moveSpeed = pMoveSpeed; 
		moveTime = pMoveTime; 
		moveReleaseSpeedMultiplier = pReleaseSpeedMultiplier; 
		isChild = pIsChild; 
		rotationSpeed = pRotationSpeed;
		size = pSize;

		// Setup rocket
		MoveAndRotateOnSpline(0);

		string posFormat = string.Empty;
		switch (rocketType) {
		case typeRocketDefault.Normal:
			break;
		case typeRocketDefault.Double:
			posFormat = "double-";
			break;
		case typeRocketDefault.Tripple:
			posFormat = "tripple-";
			break;
		}

		// Double and triple variants have no sprite for indices 1, 2 and 5, so those fall back to
		// 0; single rockets use 6 in place of 5. Example: index 5 with "double-" gives
		// "g_game-rocket-0-double-enabled".
		if (PlayerPrefs.GetInt ("MASTERMODE") == 0) {
			
			int index = PlayerPrefs.GetInt ("rocketSprite");
			if (posFormat == "double-" || posFormat == "tripple-") {
				if (index == 1 || index == 2 || index == 5) {
					index = 0;
				}
			} else if (index == 5) {
				index = 6;
			}

			shipActiveSprite.spriteName = "g_game-rocket-" + index + "-" + posFormat + "enabled";
			shipInactiveSprite.spriteName = "g_game-rocket-" + index + "-" + posFormat + "enabled";
			shipInactiveSprite.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "g_game-rocket-" + index + "-" + posFormat + "disabled";

			shipInactiveSprite.color = gl.BGManager.fadeEndColor;
			shipRing.GetComponent<UISprite> ().color = gl.BGManager.fadeEndColor;
			if (shipHex != null)
				shipHex.GetComponent<UISprite> ().color = gl.BGManager.fadeEndColor;
			if (InActiveDot != null)
				InActiveDot.GetComponent<UISprite> ().color = Color.white;
			if (activeDot != null)
				activeDot.GetComponent<UISprite> ().color = gl.BGManager.fadeEndColor;

		} else {

			int index = MasterIndexUtil.GetIndex ();
			shipActiveSprite.spriteName = "g_game-rocket-" + index + "-" + posFormat + "enabled";
			shipInactiveSprite.spriteName = "g_game-rocket-" + index + "-" + posFormat + "disabled";

		
		}


		// Each Boot starts a fresh state machine. ReBoot reuses this one, so calling ReBoot before
		// Boot throws on a null statemachine.
		statemachine = new StateMachine();
		statemachine.ChangeState(new RocketBootState(this));
	}

	/// <summary>
	/// A single rocket keeps its focus across a reboot; otherwise focus is cleared.
	/// </summary>
	public void ReBoot(bool singleRocket)
	{
		if (!singleRocket) {
			isFocused = false;
		}
		statemachine.ChangeState(new RocketBootState(this));
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Informs the rocket to move towards cluster
	/// </summary>
	public virtual void Release()
	{
		if (!isChild) {
            SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.rocket, SoundEffectChannels.Rocket);
		}
		// Set before OnTrigger so listeners see the rocket as released.
		isReleased = true;
		shipRing.SetActive(false);
		if (shipHex != null) {
			shipHex.SetActive (false);
		}
		
		// Dispatch signal - this is used by rocketscontroller for sorting list
		if (OnTrigger != null) OnTrigger(this);
	}
	
	/// <summary>
	/// Moves the external point (gameObject) on a subspline
	/// from 0 to 1 values -> _path[0] ... _path[..] ... _path[..] .... _path[_path.Length]
	/// </summary>
	/// <param name="pProgress">P progress.</param>
	public void MoveOnSpline(float pProgress)
	{
		// The rocket snaps to the path when more than 0.1 units away. Closer than that it eases by
		// fixedDeltaTime * 10 of the gap; at a 0.02 s step that is 20% per call.
		float followSpeed = 10f;
		Vector3 target = iTween.PointOnPath(_path, pProgress);
		Vector3 smoothed = Vector3.Lerp(transform.position, target, Time.fixedDeltaTime * followSpeed);
		float distance = Vector3.Distance(target, transform.position);

		// Jump straight to the path when far away, otherwise ease towards it
		if (distance > 0.1f) {
			transform.position = target;
		} else {
			transform.position = smoothed;
		}
	}
	/// <summary>
	/// Moves the rocket (gameObject) on a subspline. But it also rotations the rocket 
	/// towards the direction depending where it is
	/// </summary>
	/// <param name="pProgress">P progress.</param>
	public void MoveAndRotateOnSpline(float pProgress)
	{
		MoveOnSpline(pProgress);

		// We still need to aim the ship properly
		Vector3 viewDirection = iTween.PointOnPath(_path, pProgress + 0.001f);
		transform.LookAt(viewDirection, Vector3.up);
		// After LookAt the forward axis points at the target. Turning 90 degrees about up makes
		// -right point along the path, the axis Move flies along.
		transform.Rotate(Vector3.up, 90);
	}

	public void MoveAndRotate90OnSpline(float pProgress)
	{
		MoveOnSpline(pProgress);

		Vector3 viewDirection = iTween.PointOnPath(_path, pProgress + 0.001f);
		// Heading angle in degrees. Example: heading along +x gives 0, so z becomes 90, or 270
		// when turnedLeft.
		float AngleRad = Mathf.Atan2( viewDirection.y- transform.position.y,viewDirection.x - transform.position.x );
		float AngleDeg = (180 / Mathf.PI) * AngleRad;
		Vector3 rotator;
		if (!turnedLeft) {
			rotator = new Vector3 (0, 0, 180 + AngleDeg - 90);
		} else {
			rotator = new Vector3 (0, 0, 180 + AngleDeg + 90);
		}
		transform.eulerAngles = rotator;
	}

	/// <summary>
	/// Calls the StateMachine IState # Update method.
	/// Unities own Update() method
	/// </summary>
	public void Update()
	{
		if(statemachine != null) statemachine.Update();
	}
	/// <summary>
	/// Calls the StateMachine IState # FixedUpdate method.
	/// Unities own FixedUpdate method
	/// </summary>
	public void FixedUpdate()
	{
		if(statemachine != null) statemachine.FixedUpdate();
	}
	/// <summary>
	/// Called in fixed update, used as the target state when ship is free to fire
	/// </summary>
	public void Move()
	{
		// Overwrites the value from Boot on every call. 2800 * 0.001 gives 2.8 units per second
		// along -right.
		moveSpeed = 2800.0f;
		transform.position += transform.right * -1 * moveSpeed * (Time.deltaTime *  0.001f);
	}
	
	/// <summary>
	/// Functions that are used by the StateMachines IState
	/// </summary>
	/// <param name="pProgress">P progress.</param>
	public virtual void AnimateOnSpline(float pProgress)
	{
		// Normal and text types follow the path facing their heading. All other types follow it
		// while spinning about x by progress * rotationSpeed degrees, so 360 gives one turn per
		// timer cycle.
		if (type == ClusterSpawnPoint.ClusterType.Normal || 
		    type == ClusterSpawnPoint.ClusterType.DoubleNormal || 
		    type == ClusterSpawnPoint.ClusterType.TrippleNormal ||
            type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal ||
            type == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal ||
			type == ClusterSpawnPoint.ClusterType.TextCluster ||
			type == ClusterSpawnPoint.ClusterType.TextCluster90Degree ||
			type == ClusterSpawnPoint.ClusterType.TextCluster2Letters ||
			type == ClusterSpawnPoint.ClusterType.TextCluster3Letters) {
			if(type != ClusterSpawnPoint.ClusterType.TextCluster90Degree){
				MoveAndRotateOnSpline(pProgress);
			}else{
				MoveAndRotate90OnSpline(pProgress);
			}
		} else {
			MoveOnSpline(pProgress);
			transform.eulerAngles = new Vector3(pProgress * -rotationSpeed, 270, 0); transform.Rotate(Vector3.up, 90);
		}
	}
	
	/// <summary>
	/// OnBecameInvisible is called when the renderer is no longer visible by any camera.
	/// </summary>
	/// <remarks>
	/// OnBecameInvisible is only called when the renderer is no longer visible by any camera. 
	/// It is not called if the mesh is outside the camera's view frustums, but is being occluded, 
	/// nor is it called due to shadow casting.
	/// </remarks>
	public virtual void OnBecameInvisible()
	{
		// isFinished makes OnFailed fire at most once. A rocket that already hit is also finished,
		// so leaving view then is not a failure.
		if(isReleased && !isFinished) {
			SetColliders(false);
			isFinished = true;
			if(OnFailed != null) OnFailed(this);
		}
	}

	/// <summary>
	/// OnTriggerEnter2D is sent when another object enters a trigger collider attached to this
	/// object (2D physics only).
	/// </summary>
	/// <param name="pCollider">The Collider2D that has entered the trigger.</param>
	public void OnTriggerEnter2D(Collider2D pCollider)
	{
		// Touching the outer walls counts the same as leaving view.
		if (pCollider.gameObject.tag == "OutsideWalls") {
			OnBecameInvisible ();
		} else if(pCollider.gameObject.tag == "Cluster"){
			Cluster cluster = pCollider.gameObject.GetComponent<Cluster>();
			// Hit returns the broken cluster size passed to the explosions. Only this object's own
			// collider is disabled here.
			clusterSize = cluster.Hit();
			GetComponent<Collider2D>().enabled = false;
			isFinished = true;
			isCollided = true;
            // On this level three explosions spawn at z 0, two of them offset randomly by up to
            // 0.12.
            if (gl.blockActive.levelMin == 98)//boss2
            {
                Vector3 pos = pCollider.transform.position;
                pos.z = 0;

                int rnd = 1;
                GameObject g = ResourcePool.Fetch("Cluster Explosion " + rnd, pos, Quaternion.identity, null);
                g.GetComponent<ClusterExplosion>().Run(clusterSize);

                Vector3 pos2 = pos + UnityEngine.Random.insideUnitSphere * 0.12f;
                rnd = 2;
                g = ResourcePool.Fetch("Cluster Explosion " + rnd, pos2, Quaternion.identity, null);
                g.GetComponent<ClusterExplosion>().Run(clusterSize);

                Vector3 pos3 = pos + UnityEngine.Random.insideUnitSphere * 0.12f;
                rnd = 3;
                g = ResourcePool.Fetch("Cluster Explosion " + rnd, pos3, Quaternion.identity, null);
                g.GetComponent<ClusterExplosion>().Run(clusterSize);
            }
            else
            {
                // Flash
                Vector3 pos = pCollider.transform.position;
                pos.z = 2f;


                // The integer max is exclusive, so this picks 1, 2 or 3.
                int rnd = Random.Range(1, 4);
                GameObject g;
                if (cluster.type == ClusterSpawnPoint.ClusterType.TextCluster || 
                    cluster.type == ClusterSpawnPoint.ClusterType.TextCluster90Degree ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextCluster2Letters ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextCluster3Letters ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextClusterDoubleNormal ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextClusterDoubleRotate ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextClusterRotate ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextClusterTrippleNormal ||
                    cluster.type == ClusterSpawnPoint.ClusterType.TextClusterTrippleRotate) {
                    // Letter clusters always use the Letter3 explosion.
                    g = ResourcePool.Fetch("Cluster Explosion Letter3", pos, Quaternion.identity, null);
                }else{
                    g = ResourcePool.Fetch("Cluster Explosion " + rnd, pos, Quaternion.identity, null);
                }
                g.GetComponent<ClusterExplosion>().Run(clusterSize);
            }
			// Fired after isFinished and isCollided are set, so listeners see the final state.
			if(OnSuccess != null) OnSuccess(this);

		}
	}
	
	/// <summary>
	/// Activates all circle colliders in prefabs
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public void SetColliders(bool enabled)
	{
		// Colliders on inactive children are not returned, so they are left unchanged.
		Collider2D[] colliderArr = GetComponentsInChildren<Collider2D>();
		foreach(Collider2D col in colliderArr)
		{
			col.enabled = enabled;
		}
	}

	/// <summary>
	/// For debugging purposes
	/// </summary>
	private void OnDrawGizmos()
	{
        
        if (!Application.isPlaying)
        {
            // While setting up ship, display placement
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, 0.06f );
        }
	
		// The line shows the flight direction (-right).
		Gizmos.color = (!isFocused) ? Color.red : Color.green;
		Gizmos.DrawLine(transform.position, transform.position + transform.right * -1 * 2.0f );
	}
	
	public void MakePixelPerfect()
	{
		// sprites is filled in Awake; calling this before Awake throws.
		foreach(UISprite sprite in sprites) {
			sprite.MakePixelPerfect();
		}
	}
	
}
