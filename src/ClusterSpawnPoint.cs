/*
 * Places a cluster spawn marker on the path of its ancestor LevelBlock and works out up to three
 * world positions for the cluster pieces around it. Refresh reads the progress, distance and size
 * settings and samples the path at the progress point and just ahead of and behind it. It then
 * turns the transform according to the cluster type and pushes each position out along the
 * transform's forward or up axis. Callers read the results through clusterPosition,
 * clusterPosition1, clusterPosition2 and clusterSize, which reflect the last Refresh.
 */
using UnityEngine;
using Prime31;
using ArabicSupport;

public class ClusterSpawnPoint : MonoBehaviour
{
	public ClusterType type;
	/// <summary>
	/// Labels for size indices 0 to 3, in the same order as the world sizes that
	/// GetClusterWorldSize returns.
	/// </summary>
	public string[] clusterSizeList = { "Size 0.5", "Size 0.75", "Size 1", "Size 1.25" };

	/// <summary>
	/// Chooses the branch taken in Refresh: Double kinds fill two positions, Tripple kinds fill
	/// three, and the rest fill one. Each Text kind uses the same geometry as its plain
	/// counterpart, except TextCluster90Degree.
	/// </summary>
	public enum ClusterType
	{
		Normal,
		Rotate,
		DoubleNormal,
		DoubleRotate,
		TrippleNormal,
		TrippleRotate,
		TextCluster,
		TextCluster90Degree,
		TextCluster2Letters,
		TextCluster3Letters,
		TextClusterRotate,
		TextClusterDoubleNormal,
		TextClusterDoubleRotate,
		TextClusterTrippleNormal,
		TextClusterTrippleRotate,
	}

	/// <summary>
	/// Refresh draws progress from a window only 0.00001 wide above progressFrom, so placement
	/// follows progressFrom.
	/// </summary>
	public float progressFrom;
	public float progressTo = 0.1f;
	public float progressFromTV;
	public float progressToTV = 0.1f;
	float _progressCache;

	/// <summary>
	/// The first position sits at about distanceFrom. The extra positions of Double and Tripple
	/// types each draw a fresh distance between distanceFrom and distanceTo.
	/// </summary>
	public float distanceFrom = 0.3f;
	public float distanceTo = 1;
	public float distanceFromTV = 0.3f;
	public float distanceToTV = 1;
	float _distanceCache;

	/// <summary>
	/// Indices for GetClusterWorldSize. Integer Random.Range excludes its max, so with the defaults
	/// 0 and 1 a runtime Refresh always picks 0, while an editor Refresh uses sizeTo.
	/// </summary>
	public int sizeFrom = 0;
	public int sizeTo = 1;
	int _sizeCache;

	LevelBlock _block;

	/// <summary>
	/// Found lazily by walking up from the parent, not from this object, until a LevelBlock turns
	/// up, so some ancestor must carry one. Once found, it is cached.
	/// </summary>
	public LevelBlock block
	{
		get
		{
			if (_block == null)
			{
				Transform trans = transform;
				while (_block == null)
				{
					trans = trans.parent;
					_block = trans.GetComponent<LevelBlock>();
				}
			}
			return _block;
		}
	}

	public Vector3[] path
	{
		get
		{
			return block.path;
		}
	}

	[SerializeField]
	private Vector3 _clusterPosition;
	public Vector3 clusterPosition
	{
		get
		{
			return _clusterPosition;
		}
	}

	[SerializeField]
	private Vector3 _clusterPosition1;
	public Vector3 clusterPosition1
	{
		get
		{
			return _clusterPosition1;
		}
	}

	[SerializeField]
	private Vector3 _clusterPosition2;
	public Vector3 clusterPosition2
	{
		get
		{
			return _clusterPosition2;
		}
	}

	public int clusterSize
	{
		get
		{
			return _sizeCache;
		}
	}

	/// <summary>
	/// Maps a size index to a world scale: 0 gives 0.5, 1 gives 0.75, 2 gives 1 and 3 gives 1.25.
	/// Any other index falls back to 1.
	/// </summary>
	public float GetClusterWorldSize(int size)
	{
		switch (size)
		{
			case 0: return 0.5f;
			case 1: return 0.75f;
			case 2: return 1;
			case 3: return 1.25f;
		}

		return 1;
	}

	public bool editorShowEdges = true;
	public Color editorColor = Color.blue;

	public float letter1Xoff, letter2Xoff, letter3Xoff;
	public float letter1Yoff, letter2Yoff, letter3Yoff;
	public float letter1rot, letter2rot, letter3rot;
	public int sideflip90DegreeCluster;
	public int sideflip90DegreeRocket;

	public Vector3 truePosition;
	public Vector3 truePosition1;
	public Vector3 truePosition2;

	/// <summary>
	/// Rebuilds the cached progress, distance and size, then moves and turns this transform and
	/// recomputes the positions. Afterwards the transform keeps the orientation of the last step
	/// taken, and _distanceCache holds the last distance drawn.
	/// </summary>
	public void Refresh(bool editorUpdate = false)
	{
		// refresh random cache

		if (editorUpdate)
		{
			// The range is only 0.00001 wide, so a progressFrom of 0.25 yields a value between
			// 0.25 and 0.25001.
			_progressCache = UnityEngine.Random.Range(progressFrom, progressFrom + 0.00001f);
			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceFrom + 0.00001f);
			// Editor previews show the largest configured size.
			_sizeCache = sizeTo;
		}
		else
		{
			_progressCache = UnityEngine.Random.Range(progressFrom, progressFrom + 0.00001f);
			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceFrom + 0.00001f);
			_sizeCache = UnityEngine.Random.Range(sizeFrom, sizeTo);
		}

		// transition progress
		Vector3 origin = iTween.PointOnPath(path, _progressCache);
		// Points sampled 0.01 ahead and 0.01 behind give the local path direction each way, for
		// LookAt to face.
		Vector3 target = iTween.PointOnPath(path, _progressCache + 0.01f);
		Vector3 back = iTween.PointOnPath(path, _progressCache - 0.01f);

		// Resets all three positions, so the slots that the chosen type does not fill read as
		// zero.
		_clusterPosition2 = Vector3.zero;
		_clusterPosition = _clusterPosition1 = _clusterPosition2;

		// set position
		transform.position = origin;

		// set rotation
		float rotationSpeed = block.rotationSpeed;
		if (type == ClusterType.Normal)
		{
			// Facing the point ahead makes forward the path tangent, so the piece sits
			// _distanceCache further along the path.
			transform.LookAt(target);

			_clusterPosition =
			  origin +
			  (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.Rotate)
		{
			// Pitch grows with progress while yaw stays at 270, so the placement direction turns
			// as progress rises. For example, rotationSpeed 360 at progress 0.1 gives an X angle
			// of -36.
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.DoubleNormal)
		{
			transform.LookAt(target);
			_clusterPosition =
					origin +
					(transform.forward * _distanceCache);

			// The second piece draws its own distance and faces back along the path, opposite the
			// first.
			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.LookAt(back);
			_clusterPosition1 =
			  origin +
			  (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.DoubleRotate)
		{
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			// Adding 180 to the pitch puts the second piece on the opposite side from the first.
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 180, 270.0f, 0.0f);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TrippleNormal)
		{
			transform.LookAt(target);
			_clusterPosition =
				origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.LookAt(target);
			// Rotate works about the transform's own right axis, so the pieces end up 120 degrees
			// apart in the plane formed by the path direction and local up.
			transform.Rotate(Vector3.right, 120);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			// LookAt runs again so that the 240 degrees are measured from the path direction
			// rather than added to the earlier 120.
			transform.LookAt(target);
			transform.Rotate(Vector3.right, 240);
			_clusterPosition2 = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TrippleRotate)
		{
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			// Pitch offsets of 120 and 240 space the three pieces evenly around the same rotation.
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 120, 270.0f, 0.0f);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 240, 270.0f, 0.0f);
			_clusterPosition2 = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextCluster)
		{
			transform.LookAt(target);

			_clusterPosition =
			  origin +
			  (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextCluster90Degree)
		{
			// Zero places the piece along local up, and any other value places it along local
			// down, at right angles to the direction of travel.
			if (sideflip90DegreeCluster == 0)
			{
				transform.LookAt(target);

				_clusterPosition =
						origin +
						(transform.up * _distanceCache);
			}
			else
			{
				transform.LookAt(target);

				_clusterPosition =
						origin +
						(-transform.up * _distanceCache);
			}
		}
		else if (type == ClusterType.TextCluster2Letters)
		{
			transform.LookAt(target);

			_clusterPosition =
				origin +
				(transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextCluster3Letters)
		{
			transform.LookAt(target);

			_clusterPosition =
				origin +
				(transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextClusterRotate)
		{
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextClusterDoubleNormal)
		{
			transform.LookAt(target);
			_clusterPosition =
					origin +
					(transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.LookAt(back);
			_clusterPosition1 =
			  origin +
			  (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextClusterDoubleRotate)
		{
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 180, 270.0f, 0.0f);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextClusterTrippleNormal)
		{
			transform.LookAt(target);
			_clusterPosition =
				origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.LookAt(target);
			transform.Rotate(Vector3.right, 120);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.LookAt(target);
			transform.Rotate(Vector3.right, 240);
			_clusterPosition2 = origin + (transform.forward * _distanceCache);
		}
		else if (type == ClusterType.TextClusterTrippleRotate)
		{
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache, 270.0f, 0.0f);
			_clusterPosition = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 120, 270.0f, 0.0f);
			_clusterPosition1 = origin + (transform.forward * _distanceCache);

			_distanceCache = UnityEngine.Random.Range(distanceFrom, distanceTo);
			transform.eulerAngles = new Vector3(-rotationSpeed * _progressCache + 240, 270.0f, 0.0f);
			_clusterPosition2 = origin + (transform.forward * _distanceCache);
		}

		pixelMove(ref _clusterPosition);
		pixelMove(ref _clusterPosition1);
		pixelMove(ref _clusterPosition2);

		// Names the object after its progress, for example "CLUSTER (0.25)".
		this.gameObject.name = "CLUSTER (" + progressFrom + ")";
	}

	private void pixelMove(ref Vector3 obj)
	{
	}
}
