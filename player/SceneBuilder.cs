// The start's scene: what Unity would load from the game's scene and prefab assets, which are not
// in this repository. Builds every object the scripts look up or hold in fields, registers the
// prefabs ResourcePool warms, and rebuilds the scene on a reload. Art and sound are blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using ClusterType = ClusterSpawnPoint.ClusterType;

public static class SceneBuilder
{
	/// <summary>
	/// Used when Build gets null or an empty array; the bracket notation is read by ParseWord.
	/// </summary>
	public static readonly string[] DefaultWords = { "CAT", "DOGS", "RO[CK]ET" };
	/// <summary>
	/// Seven matches the seven clusterNText fields SetClusterText can fill.
	/// </summary>
	public const int MaxSpawnPoints = 7;
	/// <summary>
	/// Matches the camera's orthographicSize of 1 set in BuildScene, so a 1080×1920 widget fills
	/// the view.
	/// </summary>
	const float UiScale = 2f / 1920f; // NGUI root: one unit a pixel, the screen 2 world units high

	/// <summary>
	/// Kept between loads so every rebuild after a reload uses the same level list.
	/// </summary>
	static string[] words;

	/// <summary>
	/// Prefabs are registered once here; each scene load only calls BuildScene again.
	/// </summary>
	public static void Build(string[] levelWords)
	{
		words = levelWords == null || levelWords.Length == 0 ? DefaultWords : levelWords;
		// The scene index is ignored: every load rebuilds this same scene.
		SceneManager.sceneBuilder = index => BuildScene();
		RegisterPrefabs();
		BuildScene();
	}

	// ---------------------------------------------------------------- small makers
	static GameObject Go(string name, Transform parent, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		// worldPositionStays false keeps the new object's local values under its parent, so the
		// root's scale applies to it.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Width and height are in UI pixels, which the root's scale turns into world units.
	/// </summary>
	static T Widget<T>(string name, Transform parent, float x, float y, int w, int h) where T : UIWidget
	{
		var wd = Go(name, parent, x, y).AddComponent<T>();
		wd.width = w; wd.height = h;
		return wd;
	}

	static UILabel Label(string name, Transform parent, float x, float y, string text, int w = 600)
	{
		var l = Widget<UILabel>(name, parent, x, y, w, 80);
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, Transform parent, float x = 0, float y = 0, int size = 100)
	{
		return Widget<UISprite>(name, parent, x, y, size, size);
	}

	static UITexture Texture(string name, Transform parent, int w = 1080, int h = 1920)
	{
		return Widget<UITexture>(name, parent, 0, 0, w, h);
	}

	// A widget the player can click by its name: its UIButton's onClick runs the screen's method.
	static T Button<T>(string name, Transform parent, float x, float y, EventDelegate.Callback click, int w = 200, int h = 120) where T : UIWidget
	{
		var wd = Widget<T>(name, parent, x, y, w, h);
		// The callback is added to the UIButton's onClick list on the same object as the widget,
		// so the command-line click finds both by one name.
		EventDelegate.Add(wd.gameObject.AddComponent<UIButton>().onClick, click);
		return wd;
	}

	static UISprite Btn(string name, Transform parent, float x, float y, EventDelegate.Callback click)
	{
		return Button<UISprite>(name, parent, x, y, click);
	}

	// A button whose state shows on a child sprite (radio buttons and the arrow read it there).
	static UIWidget RadioBtn(string name, Transform parent, float x, float y, EventDelegate.Callback click)
	{
		// 400 wide, with its state sprite 150 pixels to the left at 60 pixels square.
		var b = Button<UIWidget>(name, parent, x, y, click, 400);
		Sprite(name + " radio", b.transform, -150, 0, 60);
		return b;
	}

	static UIGrid Grid(string name, Transform parent, float x, float y, bool vertical, float cell)
	{
		var g = Go(name, parent, x, y).AddComponent<UIGrid>();
		g.arrangement = vertical ? UIGrid.Arrangement.Vertical : UIGrid.Arrangement.Horizontal;
		// Cells are square: the same value is used for width and height.
		g.cellWidth = g.cellHeight = cell;
		return g;
	}

	static ParticleSystem Particles(string name, Transform parent, float size, float speed)
	{
		var ps = Go(name, parent).AddComponent<ParticleSystem>();
		// Settings go through the system's main module, so they change the system itself.
		var main = ps.main;
		main.startSize = size;
		main.startSpeed = speed;
		return ps;
	}

	// ---------------------------------------------------------------- prefabs
	// Prefab assets are inactive templates: nothing on them wakes while they are built, and once
	// registered (Resources.Register) they leave the scene and outlive loads. ResourcePool copies them.
	static GameObject Template(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static void RegisterPrefabs()
	{
		// Four dot clusters, sizes 0 to 3, registered as "Cluster 0" to "Cluster 3".
		for (int i = 0; i < 4; i++) DotCluster(i);
		TextCluster("TextCluster", 1, 100);
		TextCluster("TextClusterMulti", 3, 190);
		RocketPrefab("Rocket", Rocket.typeRocketDefault.Normal);
		RocketPrefab("Rocket Double", Rocket.typeRocketDefault.Double);
		RocketPrefab("Rocket Tripple", Rocket.typeRocketDefault.Tripple);
		var trail = Template("Rocket Trail");
		Particles("dust", trail.transform, 0.05f, 0.2f);
		trail.AddComponent<RocketTrail>();
		Resources.Register("Rocket Trail", trail);
		// Six explosion templates, each the same particle setup under its own name.
		foreach (string n in new[] { "1", "2", "3", "Letter2", "Letter3", "WordReveal" })
			Resources.Register("Cluster Explosion " + n, Explosion(Template("Cluster Explosion " + n)));
	}

	static GameObject Explosion(GameObject go)
	{
		// Used both for registered templates and for the live explosions under CompleteExplosion.
		var ps = go.AddComponent<ParticleSystem>();
		var main = ps.main;
		main.startSize = 0.1f;
		main.startSpeed = 1f;
		Particles("sparks", go.transform, 0.05f, 2f);
		go.AddComponent<ClusterExplosion>();
		return go;
	}

	static GameObject ClusterRoot(string name, int w, int h)
	{
		var go = Template(name);
		go.tag = "Cluster";
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		go.AddComponent<Cluster>();
		return go;
	}

	// Plain targets: dots in two variants; Cluster shows the child whose name ends " 1".
	static void DotCluster(int size)
	{
		// Size 0 gives a 50-pixel cluster and size 3 a 125-pixel one.
		int px = 50 + 25 * size;
		var go = ClusterRoot("Cluster " + size, px, px);
		// Two variants, "Dots 1" and "Dots 2", with the same layout.
		for (int v = 1; v <= 2; v++)
		{
			var variant = Go("Dots " + v, go.transform);
			for (int d = 0; d < 3 + size; d++)
			{
				// 3 + size dots evenly around a circle of radius px/3. Size 2 gives 5 dots, 72°
				// apart, 33 pixels out.
				float a = d * Mathf.PI * 2 / (3 + size);
				Sprite("dot", variant.transform, Mathf.Cos(a) * px / 3, Mathf.Sin(a) * px / 3, 20).gameObject.AddComponent<ClusterDot>();
			}
		}
		Resources.Register(go.name, go);
	}

	// Letter targets: one variant ("Letters 1") holding one label per letter, each a ClusterDot.
	static void TextCluster(string name, int letters, int w)
	{
		var go = ClusterRoot(name, w, 100);
		var variant = Go("Letters 1", go.transform);
		for (int i = 0; i < letters; i++)
			Label("letter " + (i + 1), variant.transform, 0, 0, "", 80).gameObject.AddComponent<ClusterDot>();
		Resources.Register(name, go);
	}

	static void RocketPrefab(string name, Rocket.typeRocketDefault type)
	{
		var go = Template(name);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
		go.AddComponent<MeshRenderer>().size = new Vector2(60, 60);
		// Normal gets a plain Rocket; Double and Tripple get a RocketMultiple, held through the
		// Rocket field type.
		Rocket r = type == Rocket.typeRocketDefault.Normal ? go.AddComponent<Rocket>() : go.AddComponent<RocketMultiple>();
		r._rocketType = type;
		var t = go.transform;
		r.shipActiveSprite = Sprite("ship active", t, 0, 0, 60);
		r.shipActive = r.shipActiveSprite.gameObject;
		r.shipInactiveSprite = Sprite("ship inactive", t, 0, 0, 60);
		r.shipInactive = r.shipInactiveSprite.gameObject;
		// Parented to the inactive ship, so it shows and hides with it.
		Sprite("ship inactive outline", r.shipInactive.transform, 0, 0, 60);
		r.shipRing = Sprite("ship ring", t, 0, 0, 90).gameObject;
		r.shipHex = Sprite("ship hex", t, 0, 0, 90).gameObject;
		// Each dot is a child of its ship sprite, so switching the ship switches its dot.
		r.activeDot = Sprite("dot active", r.shipActive.transform, 0, 0, 10);
		r.InActiveDot = Sprite("dot inactive", r.shipInactive.transform, 0, 0, 10);
		Resources.Register(name, go);
	}

	// ---------------------------------------------------------------- levels
	public class Piece { public string text; public ClusterType type; }

	// "RO[CK]ET": R, O, CK (one target of two letters), E, T. "RO(CK)ET": CK are two targets hit by
	// one double rocket that fans out. At most seven pieces.
	public static List<Piece> ParseWord(string word)
	{
		// Example: "RO[CK]ET" gives R, O, CK as one TextCluster2Letters, E, T. "(ABCD)" gives ABC
		// as TextClusterTrippleNormal, then D as a single TextCluster.
		var pieces = new List<Piece>();
		// Uppercased first, so lowercase input gives the same pieces.
		word = word.ToUpperInvariant();
		for (int i = 0; i < word.Length && pieces.Count < MaxSpawnPoints; i++)
		{
			char c = word[i];
			if (c == '[' || c == '(')
			{
				char close = c == '[' ? ']' : ')';
				int end = word.IndexOf(close, i + 1);
				// An unclosed group runs to the end of the word.
				if (end < 0) end = word.Length;
				string group = word.Substring(i + 1, end - i - 1);
				// A group is cut into chunks of three; the cap of seven pieces is checked inside
				// too.
				for (int g = 0; g < group.Length && pieces.Count < MaxSpawnPoints; g += 3)
				{
					string part = group.Substring(g, Math.Min(3, group.Length - g));
					// A one-letter chunk is a plain TextCluster whichever bracket held it.
					ClusterType type = part.Length == 1 ? ClusterType.TextCluster
						: c == '[' ? (part.Length == 2 ? ClusterType.TextCluster2Letters : ClusterType.TextCluster3Letters)
						: (part.Length == 2 ? ClusterType.TextClusterDoubleNormal : ClusterType.TextClusterTrippleNormal);
					pieces.Add(new Piece { text = part, type = type });
				}
				// The loop's i++ then steps past the closing bracket. Stray closers and whitespace
				// are skipped below.
				i = end;
			}
			else if (!char.IsWhiteSpace(c) && c != ']' && c != ')')
				pieces.Add(new Piece { text = c.ToString(), type = ClusterType.TextCluster });
		}
		return pieces;
	}

	static LevelBlock Level(int number, string word, Transform parent, int hitsBefore)
	{
		var go = Go("Level " + number, parent);
		// A closed curve around the middle of the screen, a little different each level.
		float rx = 330 + 30 * (number % 3), ry = 400 + 40 * (number % 2);
		var points = new Vector3[8];
		for (int i = 0; i < points.Length; i++)
		{
			// Eight points 45° apart, starting at the top and running clockwise.
			float a = Mathf.PI / 2 - i * Mathf.PI * 2 / points.Length;
			// Alternate points are pushed out 8%, and the pattern shifts by one from level to
			// level.
			float wobble = 1 + 0.08f * ((i + number) % 2);
			points[i] = new Vector3(Mathf.Cos(a) * rx * wobble, Mathf.Sin(a) * ry * wobble, 0);
		}
		go.AddComponent<RageSpline>().SetPoints(points);
		var block = go.AddComponent<LevelBlock>();
		block.lineBegin = 0f;
		block.lineEnd = 1f;
		block.timeLimit = 60f;
		// Both the limit and the countdown start at 60 seconds.
		block.currentLeveltimerCountDown = 60f;

		List<Piece> pieces = ParseWord(word);
		int hits = 0;
		for (int i = 0; i < pieces.Count; i++)
		{
			Piece p = pieces[i];
			SetClusterText(block, i, p.text);
			var point = Go("CLUSTER " + i, go.transform).AddComponent<ClusterSpawnPoint>();
			point.type = p.type;
			// Pieces are spread evenly along the path: five pieces sit at 0.1, 0.3, 0.5, 0.7 and
			// 0.9.
			point.progressFrom = (i + 0.5f) / pieces.Count;
			point.progressTo = point.progressFrom + 0.01f;
			point.distanceFrom = 0.2f;
			point.distanceTo = 0.24f;
			// Letters in a bracketed group are spaced 60 pixels apart around the cluster's centre.
			if (p.type == ClusterType.TextCluster2Letters) { point.letter1Xoff = -30; point.letter2Xoff = 30; }
			if (p.type == ClusterType.TextCluster3Letters) { point.letter1Xoff = -60; point.letter3Xoff = 60; }
			// A parenthesised group needs one hit per letter; anything else needs one. "RO[CK]ET"
			// needs 5 hits and "RO(CK)ET" needs 6.
			hits += p.type == ClusterType.TextClusterDoubleNormal || p.type == ClusterType.TextClusterTrippleNormal ? p.text.Length : 1;
		}
		block.levelMin = hitsBefore + 1;
		// The hit ranges follow on from each other. For the default words: CAT is 1..3, DOGS 4..7,
		// RO[CK]ET 8..12. A word with no pieces still gets one hit.
		block.levelMax = hitsBefore + Math.Max(1, hits);
		// Only the first level gets the help label.
		if (number == 1)
		{
			// Beside the block, not in it: the fade hears the block's first Show only once its Start ran.
			var help = Label("help", parent, 0, -700, "Tap to fire the rocket at the letters");
			var fade = help.gameObject.AddComponent<HelpBlockFade>();
			fade.block = block;
			fade.showInNormalmode = true;
		}
		return block;
	}

	static void SetClusterText(LevelBlock b, int i, string text)
	{
		// Indexes above 6 set nothing; ParseWord's cap keeps i below 7.
		switch (i)
		{
			case 0: b.cluster0Text = text; break;
			case 1: b.cluster1Text = text; break;
			case 2: b.cluster2Text = text; break;
			case 3: b.cluster3Text = text; break;
			case 4: b.cluster4Text = text; break;
			case 5: b.cluster5Text = text; break;
			case 6: b.cluster6Text = text; break;
		}
	}

	// ---------------------------------------------------------------- scene
	static void BuildScene()
	{
		// Kept across loads by their own Awake (a later copy removes itself), so they stand alone.
		Go("AdsAdmob", null).AddComponent<AdsAdmobScript>();
		// Both sit outside the UI root, so activating the root does not wake them.
		Go("AdsController", null).AddComponent<AdsController>();

		// Everything else is one hierarchy, built inactive and switched on at the end, so every
		// object is in the scene before the first Awake runs, as when Unity loads a scene. Awake
		// follows the order below.
		var rootGo = Go("UI Root", null);
		// Inactive until the last line of BuildScene; no Awake under it runs before then.
		rootGo.SetActive(false);
		// Every child takes this scale, so positions below are in pixels.
		rootGo.transform.localScale = new Vector3(UiScale, UiScale, UiScale);
		Transform root = rootGo.transform;

		// Services
		var services = Go("Services", root).transform;
		Go("BaseService", services).AddComponent<BaseService>();
		Go("IAPController", services).AddComponent<IAPController>();
		Go("SoundEffectPlayer", services).AddComponent<SoundEffectPlayer>();
		var audio = Go("PrefabAudioManager", services).AddComponent<PrefabAudioManager>();
		// Each sound slot gets its own blank clip, named after it.
		audio.gameSuccess = Clip("gameSuccess"); audio.gameFail = Clip("gameFail"); audio.gameWin = Clip("gameWin");
		audio.rocket = Clip("rocket"); audio.explosion = Clip("explosion"); audio.click = Clip("click");
		var music = Go("MusicBackgroundSwap", services);
		music.AddComponent<AudioSource>().clip = Clip("music");
		music.AddComponent<MusicBackgroundSwap>();
		var analytics = Go("AZAnalyticsManager", services).AddComponent<AZAnalyticsManagerScript>();
		Go("TVInput", services).AddComponent<TVInput>();
		Go("App42PushLogic", services).AddComponent<App42PushLogic>();
		var debug = Go("DebugController", services).AddComponent<DebugController>();

		// Background lines: each Background draws its line beside itself and switches off.
		var backgrounds = Go("Backgrounds", root);
		backgrounds.AddComponent<Backgrounds>();
		// Four background lines with seeds 1 to 4, which set how far their nodes spread.
		for (int i = 1; i <= 4; i++) BackgroundLines("Background " + i, backgrounds.transform, i);

		var bgTexture = Texture("Background", root);
		var plate = Texture("BackgroundPlate", root);
		plate.gameObject.AddComponent<BackgroundPlate>();
		var bgManager = Go("BackgroundManager", root).AddComponent<BackgroundManagerScript>();
		bgManager.backgroundTextures = new List<UITexture> { bgTexture };
		bgManager.bgplate = plate;
		bgManager.azHider = Sprite("azHider", bgManager.transform, 0, 0, 10);
		// Fifteen colours, handed out in order to color1 through color15.
		Color32[] palette = {
			new Color32(58, 58, 58, 255), new Color32(40, 62, 90, 255), new Color32(90, 48, 60, 255),
			new Color32(38, 84, 70, 255), new Color32(84, 66, 38, 255), new Color32(66, 44, 92, 255),
			new Color32(30, 70, 96, 255), new Color32(96, 56, 40, 255), new Color32(48, 88, 48, 255),
			new Color32(92, 40, 82, 255), new Color32(70, 70, 40, 255), new Color32(40, 50, 100, 255),
			new Color32(100, 70, 70, 255), new Color32(50, 90, 90, 255), new Color32(80, 80, 80, 255) };
		bgManager.color1 = palette[0]; bgManager.color2 = palette[1]; bgManager.color3 = palette[2];
		bgManager.color4 = palette[3]; bgManager.color5 = palette[4]; bgManager.color6 = palette[5];
		bgManager.color7 = palette[6]; bgManager.color8 = palette[7]; bgManager.color9 = palette[8];
		bgManager.color10 = palette[9]; bgManager.color11 = palette[10]; bgManager.color12 = palette[11];
		bgManager.color13 = palette[12]; bgManager.color14 = palette[13]; bgManager.color15 = palette[14];

		Go("Trails", root);
		var friend = Go("FriendNameDisplay", root, 0, 760).AddComponent<FriendNameDisplay>();
		friend.label = Label("txtFriend", friend.transform, 0, 0, "");

		// Camera, with the level-up overlay and the completion fireworks as children.
		var camGo = Go("Main Camera", root);
		// The tag lets Camera.main find this camera, which Commands uses for its on-screen test
		// and the field picture.
		camGo.tag = "MainCamera";
		var cam = camGo.AddComponent<Camera>();
		cam.orthographic = true;
		// A half height of 1 matches the two-unit-high screen set by UiScale.
		cam.orthographicSize = 1f;
		camGo.AddComponent<ResolutionLocker>();
		bgManager.mainCam = cam;
		var levelUp = Go("LEVELUP", camGo.transform).AddComponent<ScreenLevelUp>();
		levelUp.timeUpText = Label("txt timeup", levelUp.transform, 0, 323, "time up");
		levelUp.timeUpText.gameObject.AddComponent<TypewriterEffect>();
		// Both overlay texts share one position.
		levelUp.levelWordText = Label("txt levelword", levelUp.transform, 0, 323, "");
		levelUp.levelWordText.gameObject.AddComponent<TypewriterEffect>();
		levelUp.fireworks = Go("fireworks", levelUp.transform);
		levelUp.exp1 = Particles("exp1", levelUp.fireworks.transform, 0.1f, 1f);
		levelUp.exp2 = Particles("exp2", levelUp.fireworks.transform, 0.1f, 1f);
		var complete = Go("CompleteExplosion", camGo.transform);
		complete.AddComponent<CompleteExplosion>();
		// Five explosions at x -400 to 400 in 200-pixel steps, alternating between y 0 and y 200.
		for (int i = 0; i < 5; i++) Explosion(Go("explosion " + i, complete.transform, -400 + 200 * i, 200 * (i % 2)));

		// Screens
		MasterScreen(root);
		var home = HomeScreen(root, debug);
		HudScreen(root);
		PauseScreen(root);
		var score = ScoreScreen(root);
		AdScreen(root);
		AdEndScreen(root);
		CompleteScreen(root);
		// The buy block gets its own panel and a full-screen texture, and Commands groups its
		// labels under its name.
		var buy = Go("ScreenBuyBlock", root);
		buy.AddComponent<UIPanel>();
		buy.AddComponent<ScreenBuyBlock>();
		Texture("block", buy.transform);
		// Built after the home and score screens because it takes both. It also fills the holder
		// that their side-menu privacy buttons read when clicked.
		Gdpr(root, home, score);

		// Game logic: the position saver wakes before GameLogic, which then switches the blocks off.
		var logicGo = Go("GameLogic", root);
		// Added before GameLogic on the same object, so its Awake runs first.
		var saver = logicGo.AddComponent<ClusterPositionSaverScript>();
		var logic = logicGo.AddComponent<GameLogic>();
		var blocks = Go("Blocks", logicGo.transform);
		var creator = blocks.AddComponent<BlocksCreator>();
		int hitsBefore = 0;
		for (int i = 0; i < words.Length; i++)
		{
			LevelBlock b = Level(i + 1, words[i], blocks.transform, hitsBefore);
			// The next level's hit range starts after this one's.
			hitsBefore = b.levelMax;
			// Overwritten each time through the loop, so it ends as the last level's first hit.
			debug.rockets = b.levelMin; // the debug jump goes to the last level's block
		}
		saver.Blocks = blocks;
		saver.bCreator = creator;
		saver.logic = logic;
		logic.AZAnalytics = analytics;
		analytics.gameLogic = logic;
		bgManager.GL = logic;

		// Switching the root on wakes the whole hierarchy in the order it was built.
		rootGo.SetActive(true);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip(name);
	}

	static void BackgroundLines(string name, Transform parent, int seed)
	{
		var bg = Go(name, parent);
		for (int i = 0; i < 4; i++)
		{
			// Nodes at x -500, -170, 160 and 490, with y alternating below and above by 150 times
			// the seed. Seed 2 gives ±300.
			var node = Go("node " + i, bg.transform, -500 + 330 * i, (i % 2 == 0 ? -1 : 1) * 150 * seed);
			// The first two nodes are Item1 and the last two Item2.
			node.AddComponent<BackgroundItemPlaceHolder>().type = i < 2 ? BackgroundItemPlaceHolder.BgItemType.Item1 : BackgroundItemPlaceHolder.BgItemType.Item2;
		}
		// Added after its nodes exist, so it wakes with all four already in place.
		bg.AddComponent<Background>();
	}

	/// <summary>
	/// The screen component is added last, after the panel and the back handler it may look up on
	/// the same object.
	/// </summary>
	static GameObject MakeScreen<T>(string name, Transform root, bool panel, bool back) where T : MonoBehaviour
	{
		var go = Go(name, root);
		if (panel) go.AddComponent<UIPanel>();
		if (back) go.AddComponent<AndroidBack>();
		go.AddComponent<T>();
		return go;
	}

	static ScreenMaster MasterScreen(Transform root)
	{
		var go = MakeScreen<ScreenMaster>("ScreenMaster", root, true, true);
		var s = go.GetComponent<ScreenMaster>();
		s.widgetDefault = Go("widgetDefault", go.transform);
		s.widgetTV = Go("widgetTV", go.transform);
		s.widgetTVTitle = Go("widgetTVTitle", s.widgetTV.transform);
		var t = s.widgetDefault.transform;
		Label("txtTitle", t, 0, 800, "Master mode");
		// Ten sprites in five left/right rows, from y 500 down to y -100.
		s.masterRocketsDefault = new UIWidget[10];
		s.masterRocketsList = new List<Transform>();
		for (int i = 0; i < 10; i++)
		{
			s.masterRocketsDefault[i] = Sprite("master rocket " + (i / 2 + 1) + (i % 2 == 0 ? " L" : " R"), t, i % 2 == 0 ? -200 : 200, 500 - 150 * (i / 2), 100);
			// The list holds only the five left-hand sprites.
			if (i % 2 == 0) s.masterRocketsList.Add(s.masterRocketsDefault[i].transform);
		}
		s.masterRocketsTV = new UIWidget[0];
		Btn("btnMasterSwap", t, 0, -400, s.ClickSwapMode);
		Btn("btnMasterClose", t, 400, 820, s.ClickClose);
		return s;
	}

	static ScreenSideMenu SideMenu(Transform parent, GDPRHolder gdpr, bool onHome)
	{
		var go = Go("SideMenu", parent);
		var m = go.AddComponent<ScreenSideMenu>();
		m.background = Texture("background", go.transform, 900, 1920);
		// Its children's own positions are left at zero and set only by the grid.
		m.list = Grid("list", go.transform, 450, -250, true, 140);
		var t = m.list.transform;
		m.btnUnlock = Btn("btnUnlock", t, 0, 0, m.ClickUnlock);
		m.btnMaster = Btn("btnMaster", t, 0, 0, m.ClickMastermode);
		m.btnRate = Btn("btnRate", t, 0, 0, m.ClickReview);
		// Both sound toggles pass false.
		m.btnEffects = RadioBtn("btnEffects", t, 0, 0, () => m.SoundEffectSwap(false));
		m.btnMusic = RadioBtn("btnMusic", t, 0, 0, () => m.SoundMusicSwap(false));
		m.btnLanguages = new UIWidget[] { RadioBtn("btnEnglish", t, 0, 0, m.ClickLanguageEN), RadioBtn("btnSwedish", t, 0, 0, m.ClickLanguageSE) };
		Btn("btnGetInTouch", t, 0, 0, m.ClickGetInTouch);
		Btn("btnClearProgress", t, 0, 0, m.ClickClearProgress);
		Btn("btnRestorePurchases", t, 0, 0, m.ClickRestorePurchases);
		// gdpr.script is read when the button is clicked, by which time Gdpr has set it for the
		// current scene.
		Btn("btnPrivacy", t, 0, 0, () => { if (onHome) gdpr.script.openPrivacySettingsFromSideMenu(); else gdpr.script.openPrivacySettingsFromSideMenuScore(); });
		// Every menu entry gets a drag-scroll view.
		foreach (Transform item in t) item.gameObject.AddComponent<UIDragScrollView>();
		return m;
	}

	// The GDPR object is made after the screens whose side menus call it.
	class GDPRHolder { public GDPRManagerScript script; }
	static readonly GDPRHolder gdprHolder = new GDPRHolder();

	static ScreenHome HomeScreen(Transform root, DebugController debug)
	{
		var go = MakeScreen<ScreenHome>("ScreenHome", root, false, true);
		var s = go.GetComponent<ScreenHome>();
		s.widgetDefault = Go("widgetDefault", go.transform);
		var t = s.widgetDefault.transform;
		BackgroundLines("Background Home", t, 2);
		// A full-screen button, so clicking btnStart anywhere starts the game.
		s.btnStart = new UIWidget[] { Button<UIWidget>("btnStart", t, 0, 0, s.ClickStart, 1080, 1920) };
		s._imgLogo = Sprite("imgLogo", t, 0, 550, 600);
		Label("txtTitle", s._imgLogo.transform, 0, 0, "(logo)");
		var arrow = Widget<UIWidget>("imgArrow", t, 0, 0, 200, 200);
		Sprite("arrow", arrow.transform, 0, 0, 200);
		s.imgArrow = new UIWidget[] { arrow };
		var top = Widget<UI2DSprite>("imgScoreTop", t, 0, -450, 300, 120);
		s.imgScoreTop = new UI2DSprite[] { top };
		s.txtScoreTop = new UIWidget[] { Label("txtScoreTop", top.transform, 0, 0, "0", 300) };
		s.txtTap = new UIWidget[] { Label("txtTap", t, 0, -650, "") };
		var menu = Btn("btnMenu", t, 460, 860, s.ClickMenu);
		// A 120-pixel collider matching the button's size.
		menu.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(120, 120);
		s.btnMenu = new UIWidget[] { menu };
		var dbg = Go("Debug", t, -400, -880).transform;
		Btn("btnDebugClearPrefs", dbg, 0, 0, s.DebugClearPrefs);
		Btn("btnDebugUnlockAds", dbg, 220, 0, s.DebugUnlockAds);
		Btn("btnDebugRockets", dbg, 440, 0, debug.SetRockets);
		// The same side menu is stored in both fields.
		s.bgMenu = s.sideMenu = SideMenu(go.transform, gdprHolder, true);
		return s;
	}

	static ScreenHUD HudScreen(Transform root)
	{
		var go = MakeScreen<ScreenHUD>("ScreenHUD", root, false, true);
		var s = go.GetComponent<ScreenHUD>();
		// A full-screen fire button, reached from the command line as "click btnFire".
		Button<UIWidget>("btnFire", go.transform, 0, 0, s.ClickTrigger, 1080, 1920);
		s.txtScore = Label("txtScore", go.transform, 0, 850, "00", 200);
		s.btnPause = Btn("btnPause", go.transform, 460, 860, s.ClickPause);
		s.clock = Texture("clock", go.transform, 120, 120);
		// Top-left corner; show prints its fillAmount as the clock line.
		s.clock.transform.localPosition = new Vector3(-460, 860, 0);
		s.clockbg = Texture("clockbg", s.clock.transform, 120, 120);
		return s;
	}

	static void PauseScreen(Transform root)
	{
		var go = MakeScreen<ScreenPause>("ScreenPause", root, true, true);
		var s = go.GetComponent<ScreenPause>();
		s.txtInfo = Label("txtInfo", go.transform, 0, 300, "Paused");
		s.btn = Btn("btnResume", go.transform, 0, 0, s.ClickHide);
		Btn("btnRestartLevel", go.transform, 0, -200, s.restartButton);
	}

	static ScreenScore ScoreScreen(Transform root)
	{
		var go = MakeScreen<ScreenScore>("ScreenScore", root, false, true);
		var s = go.GetComponent<ScreenScore>();
		s.widgetDefault = Go("widgetDefault", go.transform);
		var t = s.widgetDefault.transform;
		s.startBg = new GameObject[] { Widget<UIWidget>("startBg", t, 0, 0, 1080, 1920).gameObject };
		s.txtScore = new UILabel[] { Label("txtScore", t, 0, 600, "0") };
		s.txtInfo = new UILabel[] { Label("txtInfo", t, 0, 450, "", 900) };
		s.txtInfoNewBest = new UILabel[] { Label("txtInfoNewBest", t, 0, 350, "New best!") };
		s._imgArrow = Go("imgArrow", t, 0, 150);
		Sprite("arrow", s._imgArrow.transform, 0, 0, 200);
		s.gridMainButtons = Grid("buttons", t, 0, -100, true, 150);
		var g = s.gridMainButtons.transform;
		Btn("btnRestart", g, 0, 0, s.PlayRestart);
		s.btnContinue = Btn("btnContinue", g, 0, 0, s.PlayContinue).gameObject;
		Btn("btnRockets", g, 0, 0, s.ShowRocketMenu);
		Btn("btnLeaderboard", g, 0, 0, s.ConnectFacebook);
		Btn("btnReview", g, 0, 0, s.ClickReview);
		Btn("btnMasterMode", g, 0, 0, s.ClickShowMastermode);
		Btn("btnOtherGames", g, 0, 0, s.GoToOtherGamesStorePage);
		Btn("btnMenu", t, 460, 860, s.ClickMenu);
		// A full-screen overlay on the screen itself rather than inside widgetDefault.
		s.btnMenuOverlay = Button<UIWidget>("btnMenuOverlay", go.transform, 0, 0, s.ClickMenuClose, 1080, 1920);

		s.RocketMenu = Go("RocketMenu", go.transform);
		Texture("background", s.RocketMenu.transform);
		var rockets = Go("Rockets", s.RocketMenu.transform).transform;
		EventDelegate.Callback[] pick = { s.ChangeRocketSprite0, s.ChangeRocketSprite1, s.ChangeRocketSprite2, s.ChangeRocketSprite3, s.ChangeRocketSprite4, s.ChangeRocketSprite5 };
		// A 3×2 grid: x at -250, 0 and 250, rows at y 200 and -50.
		for (int i = 0; i < pick.Length; i++) Btn("btnRocket" + i, rockets, -250 + 250 * (i % 3), 200 - 250 * (i / 3), pick[i]);
		Btn("btnRocketsClose", s.RocketMenu.transform, 400, 820, s.HideRocketMenu);
		// Hidden once built, so GameObject.Find cannot reach its buttons until it is shown.
		s.RocketMenu.SetActive(false);

		var premiumGo = Go("GetPremium", go.transform);
		Texture("background", premiumGo.transform);
		var premium = premiumGo.AddComponent<GetPremiumTab>();
		premium._panelRockets = s.RocketMenu;
		Label("txtPremium", premiumGo.transform, 0, 300, "Remove ads and unlock every rocket", 900);
		Btn("btnBuyPremium", premiumGo.transform, 0, 0, premium.BuyIAP);
		Btn("btnClosePremium", premiumGo.transform, 400, 820, premium.CloseTab);
		premiumGo.SetActive(false);
		s._panelGetPremium = premiumGo;

		var particles = Go("highScoreParticle", t, 0, 600);
		Particles("stars", particles.transform, 0.05f, 1f);
		s.highScoreParticle = particles.AddComponent<HighScoreParticleScript>();
		s.bgMenu = s.sideMenu = SideMenu(go.transform, gdprHolder, false);
		return s;
	}

	static void AdScreen(Transform root)
	{
		// A panel, but no back-button handler.
		var go = MakeScreen<ScreenAD>("ScreenAD", root, true, false);
		var s = go.GetComponent<ScreenAD>();
		s.txtLoading = Label("txtLoading", go.transform, 0, 0, "Loading...");
		s.txtCounter = Label("txtCounter", go.transform, 0, -200, "");
		s.btnClose = Btn("btnCloseAd", go.transform, 400, 820, s.CloseAds);
		s.adOffline = Widget<UIWidget>("adOffline", go.transform, 0, 300, 900, 600);
		Label("txtAdOffline", s.adOffline.transform, 0, 0, "Our other games");
		s.grid = Grid("grid", s.adOffline.transform, -300, -100, false, 200);
		var grid = s.grid;
		s.adFirstLetter = Btn("adFirstLetter", grid.transform, 0, 0, s.ClickAdFirst).gameObject;
		s.adPebble = Btn("adPebble", grid.transform, 0, 0, s.ClickAdPebble).gameObject;
		s.adPukk = Btn("adPukk", grid.transform, 0, 0, s.ClickAdPukk).gameObject;
		s.Rockets99 = Btn("Rockets99", grid.transform, 0, 0, s.ClickAd99Rockets).gameObject;
	}

	static void AdEndScreen(Transform root)
	{
		var go = MakeScreen<ScreenADEnd>("ScreenADEnd", root, true, false);
		Label("txtAdEnd", go.transform, 0, 0, "Thanks for watching!");
		Btn("btnAdEndClose", go.transform, 0, -300, go.GetComponent<ScreenADEnd>().CloseScreen);
	}

	static void CompleteScreen(Transform root)
	{
		var go = MakeScreen<ScreenComplete>("ScreenComplete", root, false, false);
		var s = go.GetComponent<ScreenComplete>();
		s.widgetDefault = Go("widgetDefault", go.transform);
		s.widgetTV = Go("widgetTV", go.transform);
		var t = s.widgetDefault.transform;
		s.bgScore = new UIWidget[] { Sprite("bgScore", t, 0, 500, 800) };
		s.txtScore = new UILabel[] { Label("txtScore", t, 0, 600, "Complete!") };
		s.txtInfo = new UILabel[] { Label("txtInfo", t, 0, 450, "You cleared every word", 900) };
		s._grid = Grid("grid", t, 0, -100, true, 150);
		var g = s._grid.transform;
		s.btnMaster = new UIWidget[] { Btn("btnMastermode", g, 0, 0, s.Mastermode) };
		s._btnRestart = Btn("btnReset", g, 0, 0, s.showResetMenu);
		s._btnEmail = Btn("btnEmail", g, 0, 0, s.Email);
		s._btnRate = Btn("btnRateApp", g, 0, 0, s.RateApp);
		Btn("btnStore", g, 0, 0, s.GoToOtherGamesStorePage);
		Btn("btnShare", g, 0, 0, s.FacebookShare);
		s.ResetMenu = Go("ResetMenu", go.transform);
		s.resetMenuBG = Texture("background", s.ResetMenu.transform);
		Label("txtReset", s.ResetMenu.transform, 0, 300, "Clear all progress?");
		Btn("btnResetOk", s.ResetMenu.transform, -200, 0, s.ResetGame);
		Btn("btnResetCancel", s.ResetMenu.transform, 200, 0, s.hideResetMenu);
		// Hidden once built, like the rocket menu.
		s.ResetMenu.SetActive(false);
	}

	static void Gdpr(Transform root, ScreenHome home, ScreenScore score)
	{
		var go = Go("GDPRManager", root);
		var g = go.AddComponent<GDPRManagerScript>();
		// Fills the shared holder that both side menus' privacy buttons call through.
		gdprHolder.script = g;
		g.SH = home;
		g.SC = score;
		g.GDPRPopup = Go("GDPRPopup", go.transform);
		Texture("background", g.GDPRPopup.transform);
		Label("txtGDPR", g.GDPRPopup.transform, 0, 300, "We use analytics and ads. You can change this in the privacy settings.", 900);
		Btn("btnGDPRPlay", g.GDPRPopup.transform, 0, 0, g.closePopupAndPlay);
		Btn("btnGDPRSettings", g.GDPRPopup.transform, 0, -150, g.openPrivacySettings);
		Btn("btnGDPRReadMore", g.GDPRPopup.transform, 0, -300, g.readMore);
		// Hidden once built.
		g.GDPRPopup.SetActive(false);
		g.PrivacySetting = Privacy("PrivacySetting", go.transform, g, "", g.closePrivacySettings, out g.On1, out g.Off1, out g.On2, out g.Off2);
		// The "Score" suffix keeps the second page's object names distinct, so a click by name
		// reaches the right one.
		g.PrivacySetting2 = Privacy("PrivacySetting2", go.transform, g, "Score", g.closePrivacySettingsScore, out g.On1Score, out g.Off1Score, out g.On2Score, out g.Off2Score);
	}

	static GameObject Privacy(string name, Transform parent, GDPRManagerScript g, string suffix, EventDelegate.Callback close,
		out GameObject on1, out GameObject off1, out GameObject on2, out GameObject off2)
	{
		var p = Go(name, parent);
		Texture("background", p.transform);
		Label("txtAnalytics" + suffix, p.transform, -200, 200, "Analytics");
		on1 = Btn("btnAnalyticsOn" + suffix, p.transform, 300, 200, g.setAnalyticsAllowed).gameObject;
		// On and off share a position and a callback, and off starts hidden below, so only one of
		// each pair is active and findable.
		off1 = Btn("btnAnalyticsOff" + suffix, p.transform, 300, 200, g.setAnalyticsAllowed).gameObject;
		Label("txtConsent" + suffix, p.transform, -200, 0, "Personalised ads");
		on2 = Btn("btnConsentOn" + suffix, p.transform, 300, 0, g.setGDPRConsent).gameObject;
		off2 = Btn("btnConsentOff" + suffix, p.transform, 300, 0, g.setGDPRConsent).gameObject;
		Btn("btnPrivacyClose" + suffix, p.transform, 0, -300, close);
		off1.SetActive(false);
		off2.SetActive(false);
		// The whole page starts hidden, after its inner buttons were set.
		p.SetActive(false);
		return p;
	}
}
