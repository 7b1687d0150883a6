/*
 * Samples this object's spline into an evenly spaced world-space path and plays the level's show
 * and hide sequences. OnEnable and the path getter rebuild the path, and UpdateClusters and
 * CalculateDistance measure its length, which ShowNow uses for a delay. ShowNow turns on a
 * background and copies GameLogic's cluster and rocket lists. It marks them initialized and
 * subscribes OnRocketTrigger, which releases child rockets and spawns pooled trails. HideNow and
 * InstantDestroy undo this on those same copies and on the trails list, so both need ShowNow to
 * have passed its second wait first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LevelBlock : MonoBehaviour
{
	/// <summary>
	/// Spline parameter where UpdatePath starts sampling; _lineEnd is where it stops.
	/// </summary>
	[SerializeField]
	private float _lineBegin;
    /// <summary>
    /// The TV fields below mirror the plain ones; this class only stores them and exposes them
    /// through properties.
    /// </summary>
    [SerializeField]
    private float _lineBeginTV;

    private RageSpline _spline;
    /// <summary>
    /// World-space points built by UpdatePath; read through the path property.
    /// </summary>
    private Vector3[] _path;
    /// <summary>
    /// Sum of the path's segment lengths, set by CalculateDistance; it stays zero until that runs.
    /// </summary>
    private float _distance;
    
    /// <summary>
    /// ShowNow reads levelMin and levelMax from logic.blockActive, not from this instance, for the
    /// friend lookup.
    /// </summary>
    public int levelMin = 1;
    public int levelMax = 100;

    public bool eShowRocket = true;
    public bool eShowLine = true;
    public float timeLimit = 100.0f;

    public float currentLeveltimerCountDown = 100.0f;
    [SerializeField]
    private float _rotationSpeed = 720;
    [SerializeField]
    private float _speedOffset = 1.0f;
    [SerializeField]
    private float _rocketSize = 1.0f;
    [SerializeField]
    private float _lineEnd = 0.9f;

    [SerializeField]
    private float _rotationSpeedTV = 720;
    [SerializeField]
    private float _speedOffsetTV = 1.0f;
    [SerializeField]
    private float _rocketSizeTV = 1.0f;
    [SerializeField]
    private float _lineEndTV = 0.9f;

    private GameLogic _logic;

    private List<RocketTrail> trails;
    private Transform trailParent;

    private Backgrounds bgBase;
    private BackgroundItem bgItem;

    public BackgroundPlate bgPlate;

    public event LevelBlock.DisplayEvent onShow;

    public event LevelBlock.DisplayEvent onHide;

    /// <summary>
    /// Set in ShowNow; HideNow subtracts it from Time.time.
    /// </summary>
    private float levelStartTime;

    /// <summary>
    /// Cluster texts 0 to 6 are looked up by number in getClusterText and getClusterLetter and
    /// joined by getLevelWord.
    /// </summary>
    [SerializeField]
    public string cluster0Text = string.Empty;
    [SerializeField]
    public string cluster1Text = string.Empty;
    [SerializeField]
    public string cluster2Text = string.Empty;
    [SerializeField]
    public string cluster3Text = string.Empty;
    [SerializeField]
    public string cluster4Text = string.Empty;
    [SerializeField]
    public string cluster5Text = string.Empty;
    [SerializeField]
    public string cluster6Text = string.Empty;

    /// <summary>
    /// Resamples every time the object is activated, so changes to lineBegin or lineEnd take effect
    /// on the next Enable.
    /// </summary>
    private void OnEnable()
    {
        UpdatePath();
    }

    private FriendNameDisplay friendNameDisplay;

    public bool inTransition;
    public bool outTransition;

    private AnimationTimer _transition;
    /// <summary>
    /// Created fresh in ShowNow and HideNow; both coroutines poll isComplete on it, and Update
    /// advances it only while a transition flag is set.
    /// </summary>
    private AnimationTimer _splineAlpha;

    /// <summary>
    /// ToArray copies taken in ShowNow, so teardown works on the same set even if GameLogic's lists
    /// change later.
    /// </summary>
    private Cluster[] blockClusters;
    private IRocket[] blockRockets;

    private void Awake()
    {
        // Awake caches scene singletons; ShowNow and HideNow use them without null checks.
        bgBase = FindObjectOfType(typeof(Backgrounds)) as Backgrounds;
        friendNameDisplay = FindObjectOfType(typeof(FriendNameDisplay)) as FriendNameDisplay; 
    }

    public RageSpline spline
    {
        // The RageSpline on this GameObject is fetched on first access and then cached.
        get
        {
            if (_spline == null)
            {
                _spline = GetComponent<RageSpline>();
            }

            return _spline;
        }
    }

    public GameLogic logic
    {
        // The first GameLogic found in the scene is cached on first access.
        get
        {
            if(_logic == null)
            {
                _logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
            }
            return _logic;
        }
    }

    public Vector3[] path
    {
        get
        {
            // A path with fewer than 10 points is treated as stale, so a short spline range is
            // resampled on every read.
            if (_path == null || _path.Length < 10)
            {
                UpdatePath();
            }

            return _path;
        }
    }

    /// <summary>
    /// Parses the second space-separated token of the GameObject name, e.g. "Block 12" gives 12. A
    /// name without a space throws IndexOutOfRangeException, and a non-numeric token throws
    /// FormatException.
    /// </summary>
    public int nameNumber() {
        return int.Parse(gameObject.name.Split(' ')[1]);
    }

    public float Distance
    {
        get
        {
            return _distance;
        }
    }

    public float rotationSpeed
    {
        get
        {
            return _rotationSpeed;
        }

        set
        {
            _rotationSpeed = value;
        }
    }

    public float rocketSize
    {
        get
        {
            return _rocketSize;
        }

        set
        {
            _rocketSize = value;
        }
    }

    public float speedOffset
    {
        get
        {
            return _speedOffset;
        }

        set
        {
            _speedOffset = value;
        }
    }

    public float lineBegin
    {
        get
        {
            return _lineBegin;
        }

        set
        {
            _lineBegin = value;
        }
    }

    public float lineEnd
    {
        get
        {
            return _lineEnd;
        }

        set
        {
            _lineEnd = value;
        }
    }

    public float rotationSpeedTV
    {
        get
        {
            return _rotationSpeedTV;
        }

        set
        {
            _rotationSpeedTV = value;
        }
    }

    public float rocketSizeTV
    {
        get
        {
            return _rocketSizeTV;
        }

        set
        {
            _rocketSizeTV = value;
        }
    }

    public float speedOffsetTV
    {
        get
        {
            return _speedOffsetTV;
        }

        set
        {
            _speedOffsetTV = value;
        }
    }

    public float lineBeginTV
    {
        get
        {
            return _lineBeginTV;
        }

        set
        {
            _lineBeginTV = value;
        }
    }

    public float lineEndTV
    {
        get
        {
            return _lineEndTV;
        }

        set
        {
            _lineEndTV = value;
        }
    }

    public string textCluster0
    {
        get
        {
            return cluster0Text;
        }
        set
        {
            cluster0Text = value;
        }
    }

    public void UpdatePath()
    {
        // Walks t from lineBegin to lineEnd in steps of 0.001 and keeps a sample only when it lies
        // more than 0.015 world units from the last kept point. With lineBegin 0 and lineEnd 0.9
        // that is about 900 samples, thinned to roughly even spacing.
        float incrementDistance = 0.015f;
        float incrementT = 0.001f;

        float t = lineBegin;
        float endT = lineEnd;

        List<Vector3> list = new List<Vector3>();
        // The start point is always added, so the path has at least one element even when
        // lineBegin is not below lineEnd.
        list.Add(transform.TransformPoint(spline.spline.GetPoint(t)));

        Vector3 last = list[0];

		while (t < endT)
        {
            // The first iteration samples the same t as the start point; its distance is zero, so
            // it adds no duplicate.
            Vector3 next = transform.TransformPoint(spline.spline.GetPoint(t));
            float distance = Vector3.Distance(last, next);

            if (distance > incrementDistance)
            {
                list.Add(next);
                last = next;
            }
            t += incrementT;
        }

        _path = list.ToArray();
    }

    public void UpdateClusters()
    {
        // Only active children are found, because GetComponentsInChildren skips inactive ones by
        // default.
        ClusterSpawnPoint[] spawnPoints = GetComponentsInChildren<ClusterSpawnPoint>();

        foreach (ClusterSpawnPoint point in spawnPoints)
        {
            point.Refresh(false);
        }

        // Spawn points are refreshed before the length is recomputed.
        CalculateDistance();
    }

    public void CalculateDistance()
    {
        // Reading path here may rebuild it first. Points (0,0,0), (3,4,0) and (3,10,0) give 5 + 6
        // = 11.
        _distance = 0;

        for(int i = 1; i < path.Length; i++)
        {
            _distance += Vector3.Distance(path[i], path[i - 1]);
        }
    }

    private void Update()
    {
        if (inTransition || outTransition)
        {
            if (_splineAlpha != null)
            {
                _splineAlpha.Update();
                if (_splineAlpha.isComplete)
                    return;
            }
        }
    }

    public void Show()
    {
        // The flag is raised before the coroutine starts, so callers see it at once; ShowNow
        // clears it once the rockets are live.
        inTransition = true;
        
        StartCoroutine(ShowNow());
        
    }

    public IEnumerator ShowNow()
    {
        if (trailParent == null)
        {
            // Needs a scene object named "Trails"; its transform is cached for later shows.
            trailParent = GameObject.Find("Trails").transform;
        }

        if (onShow != null)
        {
            onShow.Invoke();
        }

        levelStartTime = Time.time;

        bgItem = bgBase.GetBackground();
        bgItem.Enable();

        bgPlate = FindObjectOfType(typeof(BackgroundPlate)) as BackgroundPlate;
        trails = new List<RocketTrail>();
        yield return new WaitForSeconds(0.5f);
        // Spline length 10 gives splineW 4 and splineL 3, so the wait before the rockets go live
        // is 1.5 s.
        float splineT = Distance;
        float splineW = splineT * 0.4f;
        float splineL = (splineT - splineW) * 0.5f;

        _splineAlpha = new AnimationTimer(0.5f, 0f);

        bgPlate.Hide();

        yield return new WaitForSeconds(0.5f);

        blockClusters = logic.clusterList.ToArray();
        blockRockets = logic.rocketList.ToArray();

        // Clusters go live first; the rockets follow after the length-based delay.
        foreach (Cluster cluster in blockClusters)
        {
            cluster.isInitialized = true;
        }
        yield return new WaitForSeconds(splineL/2f);

        // Every entry in rocketList must be a Rocket, or this cast throws InvalidCastException.
        foreach (Rocket rocket in blockRockets)
        {
            rocket.isInitialized = true;
            // Unsubscribed again in HideNow and InstantDestroy.
            rocket.OnTrigger += OnRocketTrigger;
        }

        // The transition flag drops before the spline alpha wait, so Update stops advancing
        // _splineAlpha from here on.
        inTransition = false;

        while (!_splineAlpha.isComplete)
        {
            yield return null;
        }

        // A friend is shown only when the leaderboard returns one for the active block's level
        // range.
        SocialLogicHighscoreItem friend = LeadboardList.Instance.GetFriend(logic.blockActive.levelMin, logic.blockActive.levelMax);

        if (friend != null)
        {
            friendNameDisplay.Show(friend);
        }

        yield break;
    }

    public void Hide()
    {
        outTransition = true;

        StartCoroutine(HideNow());
    }

    private IEnumerator HideNow()
    {
        // onHide fires at once, before the short wait and before any teardown.
        if (onHide != null)
        {
            onHide.Invoke();
        }

        yield return new WaitForSeconds(0.1f);

        var g = FindObjectOfType(typeof(GameLogic)) as GameLogic;
        float levelTimeUsed = Time.time - levelStartTime;

        string winORloose = (g.failedGame) ? "Failed" : "Success";

        friendNameDisplay.Hide();

        // skipNextBackgroundPlate works once: it suppresses a single plate and is then reset.
        if (!logic.skipNextBackgroundPlate)
            bgPlate.ShowAtLevelEnd();

        logic.skipNextBackgroundPlate = false;

        _splineAlpha = new AnimationTimer(0.2f, 0.5f);
        
        logic.activeRocket = null;

        // Unfinished clusters and rockets are marked finished before the fade, so nothing keeps
        // playing during it.
        foreach (Cluster cluster in blockClusters)
        {
            if (!cluster.isFinished)
            {
                cluster.isFinished = true;
            }
        }

        foreach (Rocket rocket in blockRockets)
        {
            rocket.OnTrigger -= OnRocketTrigger;

            if (!rocket.isFinished)
            {
                rocket.isFinished = true;
            }
        }

        // Trails are only hidden here; ShowNow creates a new list on the next show.
        foreach (RocketTrail trail in trails)
        {
            trail.Hide();
        }

        logic.screenHUD.hideClock();

        yield return new WaitForSeconds(0.1f);

        while (!_splineAlpha.isComplete)
        {
            yield return null;
        }

        // Pooled objects go back only after the fade completes, with clusters, then rockets, then
        // the background each handled in its own frame.
        foreach(Cluster cluster in blockClusters)
        {
            cluster.isFinished = true;
            ResourcePool.ReturnManually(cluster.gameObject);
        }

        yield return null;

        foreach (Rocket rocket in blockRockets)
        {
            ResourcePool.ReturnManually(rocket.gameObject);
        }

        yield return null;

        bgItem.Disable();
        bgItem = null;

        // Deactivating the GameObject also stops this MonoBehaviour's coroutines after the current
        // step.
        Disable();

        outTransition = false;
        yield break;
    }

    public void Enable()
    {
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Triggered by a subscribed rocket. A RocketMultiple releases up to 2 (Double) or 3 (Tripple)
    /// child rockets, spread evenly: 0 and 180 degrees, or 0, 120 and 240 degrees about Z. Any
    /// other RocketMultiple type leaves maxAdded at 0 and releases none. Normal, rotate and text
    /// rockets get one trail at their own rotation.
    /// </summary>
    private void OnRocketTrigger(Rocket rocket)
    {
        var position = rocket.transform.position;
        var rotation = rocket.transform.rotation;
        var trailRotation = Quaternion.identity;

        if (rocket is RocketMultiple)
        {
            int added = 0;
            int maxAdded = 0;

            if (rocket.rocketType == Rocket.typeRocketDefault.Double)
            {
                maxAdded = 2;
            }
            else if (rocket.rocketType == Rocket.typeRocketDefault.Tripple)
            {
                maxAdded = 3;
            }

            foreach (Rocket r in blockRockets)
            {

                // Children are the first unreleased ones met in blockRockets order, taken from the
                // whole block.
                if (r.isChild && !r.isReleased && added < maxAdded)
                {
                    added++;

                    if (rocket.rocketType == Rocket.typeRocketDefault.Double)
                    {
                        if (added == 1)
                        {
                            trailRotation = rotation;
                        }
                        else if (added == 2)
                        {

                            trailRotation = rotation * Quaternion.AngleAxis(180, Vector3.forward);
                            
                        }
                    }
                    else if (rocket.rocketType == Rocket.typeRocketDefault.Tripple)
                    {
                        if (added == 1)
                        {
                            trailRotation = rotation;
                        }
                        else if (added == 2)
                        {

                            trailRotation = rotation * Quaternion.AngleAxis(120, Vector3.forward);

                        }
                        else if (added == 3)
                        {

                            trailRotation = rotation * Quaternion.AngleAxis(240, Vector3.forward);

                        }
                    }

                    // Each released child starts at the trigger position and gets its trail before
                    // Release is called.
                    r.transform.position = position;
                    r.transform.rotation = trailRotation;

                    SendTrail(r, position, trailRotation);
                    r.isFocused = true;
                    r.Release();
                }
            }
        }
        else if (rocket.type == ClusterSpawnPoint.ClusterType.Normal || rocket.type == ClusterSpawnPoint.ClusterType.Rotate)
        {
            trailRotation = rotation * Quaternion.AngleAxis(180, Vector3.forward);

            SendTrail(rocket, position, rotation);
        }
        else if (rocket.type == ClusterSpawnPoint.ClusterType.TextCluster || rocket.type == ClusterSpawnPoint.ClusterType.TextCluster2Letters ||
            rocket.type == ClusterSpawnPoint.ClusterType.TextCluster3Letters || rocket.type == ClusterSpawnPoint.ClusterType.TextCluster90Degree ||
            rocket.type == ClusterSpawnPoint.ClusterType.TextClusterRotate)
        {
            trailRotation = rotation * Quaternion.AngleAxis(180, Vector3.forward);

            SendTrail(rocket, position, rotation);
        }
    }

    private void SendTrail(Rocket rocket, Vector3 position, Quaternion rotation)
    {
        // The trail is fetched from the pool at the trigger pose and parented under the "Trails"
        // object.
        var trailObject = ResourcePool.Fetch("Rocket Trail", position, rotation, trailParent);
        var trail = trailObject.GetComponent<RocketTrail>();

        trail.Boot(rocket);
        // Recorded so HideNow and InstantDestroy can hide it.
        trails.Add(trail);
    }

    /// <summary>
    /// Returns the text field for cluster numbers 0 to 6, and the marker string for any other
    /// number.
    /// </summary>
    public string getClusterText(int clusterNum)
    {
        if (clusterNum == 0)
        {
            return cluster0Text;
        }
        else if (clusterNum == 1)
        {
            return cluster1Text;
        }
        else if (clusterNum == 2)
        {
            return cluster2Text;
        }
        else if (clusterNum == 3)
        {
            return cluster3Text;
        }
        else if (clusterNum == 4)
        {
            return cluster4Text;
        }
        else if (clusterNum == 5)
        {
            return cluster5Text;
        }
        else if (clusterNum == 6)
        {
            return cluster6Text;
        }
        return "HUH?"; // error
    }

    /// <summary>
    /// Returns one character of the chosen cluster's text as a string. A stringIndex outside that
    /// text throws IndexOutOfRangeException, and an unknown cluster number returns the marker
    /// string.
    /// </summary>
    public string getClusterLetter(int clusterNum, int stringIndex)
    {
        if (clusterNum == 0)
        {
            return cluster0Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 1)
        {
            return cluster1Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 2)
        {
            return cluster2Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 3)
        {
            return cluster3Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 4)
        {
            return cluster4Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 5)
        {
            return cluster5Text.ToCharArray()[stringIndex].ToString();
        }
        else if (clusterNum == 6)
        {
            return cluster6Text.ToCharArray()[stringIndex].ToString();
        }
        return "HUH?"; // error
    }

    public string getLevelWord()
    {
        // Joins all seven texts in order, e.g. "CA" and "T" give "CAT"; when all are empty, "NO
        // WORD" is returned.
        string word = string.Empty + cluster0Text + cluster1Text + cluster2Text + cluster3Text + cluster4Text + cluster5Text + cluster6Text;

        if (word == string.Empty)
        {
            return "NO WORD";
        }
        else
        {
            return word;
        }
    }

    /// <summary>
    /// Performs the same teardown as HideNow within one frame. It does not raise onHide, show the
    /// background plate, wait for a fade or deactivate the GameObject.
    /// </summary>
    public void InstantDestroy()
    {
        logic.activeRocket = null;

        foreach (Cluster cluster in blockClusters)
        {
            if (!cluster.isFinished)
            {
                cluster.isFinished = true;
            }
        }

        foreach (Rocket rocket in blockRockets)
        {
            rocket.OnTrigger -= OnRocketTrigger;

            if (!rocket.isFinished)
            {
                rocket.isFinished = true;
            }
        }

        foreach (RocketTrail trail in trails)
        {
            trail.Hide();
        }

        // The clock is hidden by zeroing both alphas directly rather than through hideClock.
        logic.screenHUD.clock.alpha = 0;
        logic.screenHUD.clockbg.alpha = 0;

        foreach (Cluster cluster in blockClusters)
        {
            cluster.isFinished = true;
            ResourcePool.ReturnManually(cluster.gameObject);
        }

        foreach (Rocket rocket in blockRockets)
        {
            ResourcePool.ReturnManually(rocket.gameObject);
        }

        bgItem.Disable();
        bgItem = null;
    }

    /// <summary>
    /// Signature used by onShow and onHide.
    /// </summary>
    public delegate void DisplayEvent();
}
