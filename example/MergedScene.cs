// The main game scene "Merged" (level 2) built in code: camera rig, HUD, effects, music, three chapter paths with their fights, pickups, the boss and the end.
// The overlay camera "PencilCam" sits far below the world; the strokes and the hearts are drawn in front of it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register hands Build to the host as scene 2. Build first calls Prefabs, which fills the static
/// prefab and mesh fields once; MakeEnemy reads the part and leg meshes, and VisualDraw gets the
/// pencil and the feedbacks. It then creates the managers, the HUD, the camera rig and three
/// CameraPaths. Each path is a chain of waypoints that Wp links through a shared previous
/// reference, which is reset to null for each path; fights, pickups and scripted events hang on the
/// waypoint events. The paths are joined by nextPath, and the chapter 2 and 3 skip entries go to
/// the rig. The effects come last because the custom ones target waypoints and enemies made
/// earlier.
/// </summary>
public static class MergedScene
{
	/// <summary>
	/// These are set by Prefabs; pencil also serves as its already-built check.
	/// </summary>
	internal static GameObject pencil, particles;
	internal static GameObject[] feedback;
	static SoundWord soundWord;
	/// <summary>
	/// These are null until Prefabs runs; MakeEnemy and the chameleon read them.
	/// </summary>
	static Mesh[] partMeshes, legMeshes, sceneryMeshes;

	public static void Register()
	{
		Host.AddScene(2, "Merged", Build);
	}

	internal static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		// Unlike the menu helper, this sets the local position after parenting, so x, y, z are
		// relative to the parent, or world coordinates when there is no parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Texture2D Art(string name)
	{
		return new Texture2D(4, 4) { name = name };
	}

	internal static MeshRenderer Shown(GameObject go, string material, Texture texture = null, bool enabled = true)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		// Each renderer gets its own material with the given name; the texture may be null.
		r.sharedMaterial = new Material { name = material, mainTexture = texture };
		r.enabled = enabled;
		return r;
	}

	// a GUI element at a viewport point, its scale the viewport size
	static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h, Texture2D texture)
	{
		GameObject go = Make(name, parent, x, y);
		go.transform.localScale = new Vector3(w, h, 1);
		GUITexture gt = go.AddComponent<GUITexture>();
		gt.texture = texture;
		return gt;
	}

	static GUIText Label(string name, float x, float y, int size)
	{
		// There is no parent, so the position is the viewport point itself.
		GUIText text = Make(name, null, x, y).AddComponent<GUIText>();
		text.fontSize = size;
		return text;
	}

	static AudioSource Speaker(GameObject go)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// playOnAwake is off so the source stays silent on load; the source is returned so callers
		// can set a clip.
		source.playOnAwake = false;
		return source;
	}

	static T Fx<T>(string name, Transform parent, Transform target, float delay = 0) where T : FX
	{
		T fx = Make(name, parent).AddComponent<T>();
		fx.target = target;
		// delay defaults to 0, and target may be null, as for the plain sounds.
		fx.delay = delay;
		return fx;
	}

	static SoundFX Sfx(string name, Transform parent, float length = 0.5f)
	{
		SoundFX fx = Fx<SoundFX>(name, parent, null);
		// The clip takes the effect's name; length defaults to 0.5.
		fx.clip = new AudioClip(name, length);
		return fx;
	}

	// a comic word shown at a point when its target (waypoint or enemy) plays
	static void Word(string name, Transform parent, Transform target, SoundWordType type, Vector3 at, float delay)
	{
		SoundWordFX fx = Fx<SoundWordFX>(name, parent, target, delay);
		fx.soundWordType = type;
		// The world position is set after creation, so at is in world units whatever the parent.
		fx.transform.position = at;
	}

	static HeadLook.HeadLookSettings Look(float delay, float horizontal, float vertical, float duration)
	{
		// Each range runs from a fraction of the given value up to it: the delay from half, the
		// angles from a third. Example: Look(2, 15, 6, 1) gives a delay of 1 to 2, 5 to 15
		// horizontally, 2 to 6 vertically and a look-at duration of 1.
		return new HeadLook.HeadLookSettings
		{
			delay = new HeadLook.HeadLookSettings.Range { minimum = delay / 2, maximum = delay },
			horizontalAngle = new HeadLook.HeadLookSettings.Range { minimum = horizontal / 3, maximum = horizontal },
			verticalAngle = new HeadLook.HeadLookSettings.Range { minimum = vertical / 3, maximum = vertical },
			orientationWeights = new HeadLook.HeadLookSettings.OrientationWeight(),
			lookAtDuration = duration,
			lookAtEaseType = iTween.EaseType.easeInOutSine,
		};
	}

	static Waypoint.WaypointEvent Ev(Transform look, float duration, Transform fight = null)
	{
		return new Waypoint.WaypointEvent { lookAtTarget = look, lookAtSpeed = 3, duration = duration, fight = fight };
	}

	/// <summary>
	/// previous is passed by ref. The first waypoint of a path (previous null) becomes
	/// path.startWaypoint, each later one is linked as the previous one's nextWaypoint, and
	/// previous then moves on. Callers must reset it to null before a new path, or that path's
	/// first waypoint would be chained onto the old one. Waypoints sit 1.8 above the path object at
	/// move speed 6.
	/// </summary>
	static T Wp<T>(string name, CameraPath path, ref Waypoint previous, float x, float z, params Waypoint.WaypointEvent[] events) where T : Waypoint
	{
		T w = Make(name, path.transform, x, 1.8f, z).AddComponent<T>();
		w.moveSpeed = 6;
		w.lookAtSpeed = 3;
		w.events = events;
		if (previous != null)
			previous.nextWaypoint = w;
		else
			path.startWaypoint = w;
		previous = w;
		return w;
	}

	// the chapter's skip entry, where the entry stands: CameraController starts there on a skip, a normal start counts as chapter 1
	static WaypointChapter Skip(string name, CameraPath path, WaypointChapter entry, Transform look, int chapter)
	{
		// The skip copies the entry's local position and gets a single look of duration 3 instead
		// of the entry's events.
		Vector3 p = entry.transform.localPosition;
		WaypointChapter skip = Make(name, path.transform, p.x, p.y, p.z).AddComponent<WaypointChapter>();
		skip.events = new[] { Ev(look, 3) };
		// The skip joins the chain at the entry's next waypoint, so it must be made after that
		// waypoint is linked, or nextWaypoint is null; nothing in the chain points back to the
		// skip.
		skip.nextWaypoint = entry.nextWaypoint;
		entry.chapter = skip.chapter = chapter;
		return skip;
	}

	/// <summary>
	/// Builds waypoints name1, name2 and so on at the points (local to parent), links each to the
	/// next and returns the first; with no points it returns null. Example: "TW" with two points
	/// gives TW1 → TW2.
	/// </summary>
	static T Chain<T>(string name, Transform parent, float speed, params Vector3[] points) where T : ObjectWaypoint
	{
		T first = null, last = null;
		for (int i = 0; i < points.Length; i++)
		{
			T w = Make(name + (i + 1), parent, points[i].x, points[i].y, points[i].z).AddComponent<T>();
			w.moveSpeed = speed;
			if (last != null)
				last.nextWaypoint = w;
			else
				first = w;
			last = w;
		}
		return first;
	}

	// an enemy with the hierarchy Enemy and its helpers look up
	static T MakeEnemy<T>(string name, Transform fight, float x, float z, Enemy.PickSymbols symbol, string visual) where T : Enemy
	{
		GameObject root = Make(name, fight);
		// The world position is set after parenting, so the root stands at (x, 0, z) whatever the
		// fight's height; the 180° turn faces it along -z, back towards the camera paths, which
		// advance in +z.
		root.transform.position = new Vector3(x, 0, z);
		root.transform.rotation = Quaternion.Euler(0, 180, 0);
		T enemy = root.AddComponent<T>();
		enemy.pickSymbol = symbol;

		GameObject v = Make("Visual", root.transform);
		v.AddComponent<Animation>();
		UvsAnimator uvs = v.AddComponent<UvsAnimator>();
		uvs.colCount = 4;
		uvs.rowCount = 4;
		uvs.meshes = partMeshes;
		uvs.legs = legMeshes;
		v.AddComponent<Drawing2>();
		// The sheet renderer on Visual starts disabled; the visible pieces are the children below.
		Shown(v, visual + "Sheet", null, false);

		GameObject fx = Make("FX", v.transform);
		Shown(Make(visual, fx.transform, 0, 1), "Bang");
		foreach (string bang in new[] { "Bang_1A", "Bang_1B" })
		{
			GameObject piece = Make("Bang", Make(bang, fx.transform, 0, 1).transform);
			Shown(piece, "BangPiece");
			Rigidbody body = piece.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.isKinematic = true;
		}
		GameObject leg = Make("Leg", Make("Legs", v.transform).transform, 0, 0.2f);
		// The legs start with legMeshes[0], so Prefabs must have run first or this throws.
		leg.AddComponent<MeshFilter>().mesh = legMeshes[0];
		Shown(leg, visual + "Legs");
		string[] parts = { "top", "middle", "bottom" };
		for (int i = 0; i < 3; i++)
		{
			// The parts stack from y 1.4 (top) down by 0.5: middle at 0.9, bottom at 0.4.
			// partMeshes[i * 5] picks state 0 (Idle) of part i within the first visual's block,
			// indices 0, 5 and 10.
			GameObject part = Make(parts[i], Make("parent_" + parts[i], v.transform, 0, 1.4f - 0.5f * i).transform);
			part.transform.localScale = new Vector3(0.8f, 0.5f, 0.3f);
			part.AddComponent<MeshFilter>().mesh = partMeshes[i * 5];
			Shown(part, visual);
		}

		GameObject symbolParent = Make("symbolParent", root.transform, 0, 1.8f);
		// The symbol rides 1.8 above the root on a Billboard parent.
		symbolParent.AddComponent<Billboard>();
		SymbolPlane("symbolPlane", symbolParent.transform);
		return enemy;
	}

	static void SymbolPlane(string name, Transform parent)
	{
		GameObject plane = Make(name, parent);
		plane.transform.localScale = new Vector3(0.8f, 0.8f, 0.01f);
		// Resources.Load finds the atlas by name; the as-cast yields null if the result is not a
		// Texture2D.
		Shown(plane, "Symbols", Resources.Load("Symbol_Atlas", typeof(Texture2D)) as Texture2D);
		plane.AddComponent<Animation>();
		SymbolFramePicker picker = plane.AddComponent<SymbolFramePicker>();
		picker.colCount = 6;
		picker.rowCount = 4;
	}

	static EnemyStandard Standard(string name, Transform fight, float x, float z, Enemy.PickSymbols symbol, enumVisual visual)
	{
		// The enum name doubles as the material prefix: for example, enumVisual.Toad gives
		// materials "Toad", "ToadSheet" and "ToadLegs".
		EnemyStandard enemy = MakeEnemy<EnemyStandard>(name, fight, x, z, symbol, visual.ToString());
		enemy.visual = visual;
		return enemy;
	}

	static T Pickup<T>(string name, Transform parent, float x, float y, float z, Waypoint show, Waypoint hide) where T : Pickable
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one * 0.5f;
		// The position is in world units and the scale is half; layer 12 and the box collider make
		// it a target for the picking ray.
		go.layer = 12;
		go.AddComponent<BoxCollider>();
		Shown(go, name);
		go.AddComponent<Rotate>().speed = new Vector3(0, 90, 0);
		T pickable = go.AddComponent<T>();
		// The Pickable is given the two waypoints that bound it, show and hide.
		pickable.showWaypoint = show;
		pickable.hideWaypoint = hide;
		return pickable;
	}

	static Transform Prop(string name, float x, float y, float z, bool active = true)
	{
		// There is no parent, so x, y, z are world coordinates; the material takes the prop's
		// name.
		GameObject go = Make(name, null, x, y, z);
		Shown(go, name);
		go.SetActive(active);
		return go.transform;
	}

	// the prefab assets (pencil, feedbacks, sound word, sparks, part meshes), made once; the test bench uses them too
	internal static void Prefabs()
	{
		// pencil is set first, so a second call, from Build or the test bench, returns at once and
		// the assets are not made twice.
		if (pencil != null)
			return;
		pencil = Make("Pencil", null);
		pencil.AddComponent<TrailRenderer>().sharedMaterial = new Material { name = "Trail" };
		pencil.AddComponent<Pencil>();
		Host.Asset(pencil);
		string[] names = { "Miss", "Success", "Good", "Perfect" };
		feedback = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			feedback[i] = Make(names[i], null);
			Shown(feedback[i], "Feedback" + names[i]);
			Host.Asset(feedback[i]);
		}
		GameObject word = Make("SoundWord", null);
		Shown(word, "SoundWord");
		soundWord = word.AddComponent<SoundWord>();
		Host.Asset(word);
		particles = Make("Sparks", null);
		particles.AddComponent<ParticleSystem>();
		Host.Asset(particles);

		// body part meshes: 6 visuals x (top, middle, bottom) x 5 states, as UvsAnimator indexes them
		string[] visuals = { "Lizard", "Snakezard", "Vulture", "Riflezard", "Toad", "Barrel" };
		string[] parts = { "top", "middle", "bottom" };
		string[] states = { "Idle", "PreAttack", "Shoot", "Death", "Run" };
		partMeshes = new Mesh[90];
		for (int i = 0; i < 90; i++)
			partMeshes[i] = new Mesh { name = visuals[i / 15] + "_" + parts[i % 15 / 5] + "_" + states[i % 5] };
		legMeshes = new Mesh[5];
		// Legs are made for the first five visuals only; Barrel gets none.
		for (int i = 0; i < 5; i++)
			legMeshes[i] = new Mesh { name = visuals[i] + "_legs" };
		sceneryMeshes = new Mesh[12];
		for (int i = 0; i < 12; i++)
			sceneryMeshes[i] = new Mesh { name = i < 2 ? "Cactus" + (i + 1) : i >= 10 ? "Rock" + (i - 9) : "Scenery" + i };
	}

	static void Build()
	{
		// Prefabs must come first: MakeEnemy below indexes partMeshes and legMeshes, which would
		// be null.
		Prefabs();
		Make("Game", null).AddComponent<Game>();
		GameObject ground = Make("Ground", null, 0, -0.5f, 100);
		// The 1-high box centred at y -0.5 has its top at y 0, where enemies stand; at 400 x 400
		// centred on z 100 it spans z -100 to 300.
		ground.transform.localScale = new Vector3(400, 1, 400);
		ground.AddComponent<BoxCollider>();

		// music first: its Start must have run when the first chapter waypoint plays
		MusicManager music = Make("MusicManager", null).AddComponent<MusicManager>();
		music.MusicStarts = new AudioClip[3];
		music.MusicLoops = new AudioClip[3];
		for (int i = 0; i < 3; i++)
		{
			// Index i holds chapter i + 1: an intro of length 4 and a loop of length 30.
			music.MusicStarts[i] = new AudioClip("Chapter" + (i + 1) + "_Intro", 4);
			music.MusicLoops[i] = new AudioClip("Chapter" + (i + 1) + "_Loop", 30);
		}
		Speaker(Make("start", music.transform));
		Speaker(Make("loop", music.transform));

		// overlay camera: drawing input, strokes and hearts
		GameObject pencilCam = Make("PencilCam", null, 0, -1000, 0);
		Camera overlay = pencilCam.AddComponent<Camera>();
		overlay.orthographic = true;
		VisualDraw draw = pencilCam.AddComponent<VisualDraw>();
		draw.pencilInstance = pencil;
		// The feedbacks are in Prefabs' order: Miss, Success, Good, Perfect.
		draw.feedback = feedback;
		SymbolTables.Apply(draw);
		// Drawing input starts from an empty path.
		pencilCam.AddComponent<DrawingController>().inputPath = new List<Vector2>();

		Make("Life", null).AddComponent<Life>();
		Make("Fight Controller", null).AddComponent<FightController>();
		Make("PickableController", null).AddComponent<PickableController>();
		Make("AudioSourceFactory", null).AddComponent<AudioSourceFactory>();
		SoundWordFactory words = Make("SoundWordFactory", null).AddComponent<SoundWordFactory>();
		words.soundWordPrefab = soundWord.gameObject;
		words.textures = new Texture2D[6];
		for (int i = 0; i < 6; i++)
			words.textures[i] = Art(((SoundWordType)i).ToString());

		// HUD: hearts in front of the overlay camera, GUI elements at viewport points
		GUIText score = Label("Score", 0.5f, 0.95f, 32);
		score.gameObject.AddComponent<DisplayScore>();
		Label("Lives", 0.88f, 0.05f, 20);
		HUD hud = Make("HUD", null).AddComponent<HUD>();
		hud.heartRed = new Material { name = "HeartRed" };
		hud.heartGrey = new Material { name = "HeartGrey" };
		hud.hearts = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// The HUD object is at the origin, so these are world positions. The hearts run along
			// x -7, -6.1, -5.2, -4.3, -3.4 at y -995.7, which is 4.3 above the overlay camera, and
			// at z 10.
			GameObject heart = Make("Heart" + (i + 1), hud.transform, -7 + 0.9f * i, -995.7f, 10);
			heart.transform.localScale = Vector3.one * 0.7f;
			// Every heart starts red; HUD also holds the grey material.
			heart.AddComponent<MeshRenderer>().sharedMaterial = hud.heartRed;
			hud.hearts[i] = heart.transform;
		}
		hud.score = score.gameObject;
		// The chapter banner starts with no texture; chapterTextures holds one texture per
		// chapter.
		hud.chapter = Gui("Chapter", hud.transform, 0.5f, 0.6f, 0.5f, 0.25f, null).gameObject;
		hud.chapterTextures = new[] { Art("Chapter1"), Art("Chapter2"), Art("Chapter3") };
		hud.backToMenu = Gui("BackToMenu", hud.transform, 0.04f, 0.94f, 0.07f, 0.1f, Art("MenuButton"));
		hud.skipChapter = Gui("SkipChapter", hud.transform, 0.96f, 0.94f, 0.07f, 0.1f, Art("SkipButton"));
		hud.hitFx = Gui("HitFx", hud.transform, 0.5f, 0.5f, 1, 1, Art("RedFlash")).gameObject;
		// The red flash starts inactive.
		hud.hitFx.SetActive(false);

		BlackBars bars = Make("BlackBars", null).AddComponent<BlackBars>();
		// Each bar is 0.15 of the viewport high, centred at 0.925 and 0.075, so the bars cover
		// 0.85–1 and 0–0.15.
		bars.blackBarTop = Gui("BarTop", bars.transform, 0.5f, 0.925f, 1, 0.15f, Art("Black")).transform;
		bars.blackBarBottom = Gui("BarBottom", bars.transform, 0.5f, 0.075f, 1, 0.15f, Art("Black")).transform;

		// camera rig: move, look-at, head, camera
		CameraController rig = Make("CameraController", null).AddComponent<CameraController>();
		Speaker(rig.gameObject);
		rig.shootSound = new AudioClip("Gunshot", 0.5f);
		rig.failShootSound = new AudioClip("Click", 0.2f);
		// Move, look-at, head and camera are each a child of the previous one, so each layer's
		// motion adds onto the layers above it.
		rig.cameraMove = Make("CameraMove", rig.transform).transform;
		rig.cameraLookAt = Make("CameraLookAt", rig.cameraMove).transform;
		rig.headLook = Make("Head", rig.cameraLookAt).AddComponent<HeadLook>();
		// From normal to frightened the delay shrinks (2, 1, 0.6), the angles widen (15/6, 25/8,
		// 35/10) and the look-at shortens (1, 0.6, 0.4).
		rig.headLook.normalSettings = Look(2, 15, 6, 1);
		rig.headLook.nervousSettings = Look(1, 25, 8, 0.6f);
		rig.headLook.frightenedSettings = Look(0.6f, 35, 10, 0.4f);
		GameObject cam = Make("Main Camera", rig.headLook.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Speaker(cam);
		WalkCamera walk = cam.AddComponent<WalkCamera>();
		// WalkCamera shares the rig's gunshot and click clips; the footsteps play on their own
		// child source.
		walk.shootSound = rig.shootSound;
		walk.failShootSound = rig.failShootSound;
		walk.walkAudio = Speaker(Make("Footsteps", cam.transform));
		walk.walkSteps = new[] { new AudioClip("Step1", 0.3f), new AudioClip("Step2", 0.3f), new AudioClip("Step3", 0.3f) };
		walk.stepSpeed = 1 / 3f;

		// decor and helpers
		GameObject sky = Make("Sky", null, 0, 40, 300);
		sky.transform.localScale = new Vector3(800, 120, 1);
		Shown(sky, "Sky", Art("Clouds"));
		UvsOffset clouds = sky.AddComponent<UvsOffset>();
		clouds.m_speed = 0.05f;
		clouds.m_direction = new Vector2(1, 0);
		sky.AddComponent<isVisibleTest>();
		Transform windmill = Prop("Windmill", -8, 5, 22);
		windmill.gameObject.AddComponent<Rotate>().speed = new Vector3(0, 0, 45);
		Speaker(windmill.gameObject).clip = new AudioClip("WindmillCreak", 1.5f);
		windmill.gameObject.AddComponent<Sound>();
		Transform porchLizard = Prop("Lizard", 4, 0.5f, 31);
		porchLizard.gameObject.AddComponent<Animation>();
		porchLizard.gameObject.AddComponent<TestAnimation>();
		SoundTest ambience = Make("Ambience", null).AddComponent<SoundTest>();
		ambience.soundFX = Sfx("Wind", ambience.transform, 3);

		// chapter 1: town, tumbleweed, two fights, a potion
		CameraPath path1 = Make("Chapter1", null).AddComponent<CameraPath>();
		// last carries Wp's chain from call to call and is reset before each later path.
		Waypoint last = null;
		Transform sign = Prop("TownSign", 3, 2, 12);
		WaypointChapter start = Wp<WaypointChapter>("Start", path1, ref last, 0, 0, Ev(sign, 3));
		// Start is marked chapter 1 here; the later entries get their numbers from Skip.
		start.chapter = 1;
		start.lookAtTarget = sign;

		ScriptedEvent tumbleweed = Make("Tumbleweed", null, -12, 0.5f, 18).AddComponent<ScriptedEvent>();
		Shown(Make("Mesh", tumbleweed.transform), "Tumbleweed");
		tumbleweed.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Tumbleweed_Roll" };
		tumbleweed.hideOnStart = true;
		tumbleweed.destroyAfterMove = true;
		tumbleweed.delay = 0.5f;
		// The tumbleweed rolls from TW1 at (-4, 0.5, 18) to TW2 at (6, 0.5, 19) at speed 5;
		// TumbleweedPath is at the origin, so these are world points.
		tumbleweed.moveStartWaypoint = Chain<ObjectWaypoint>("TW", Make("TumbleweedPath", null).transform, 5, new Vector3(-4, 0.5f, 18), new Vector3(6, 0.5f, 19));
		// Street's event looks at TW1 for 4, plays the tumbleweed and hides the black bars.
		Waypoint.WaypointEvent roll = Ev(tumbleweed.moveStartWaypoint.transform, 4);
		roll.scriptedEvent = tumbleweed;
		roll.hideBlackBars = true;
		Wp<Waypoint>("Street", path1, ref last, 0, 10, roll);

		Transform fight1 = Make("Fight1", null, 0, 1, 30).transform;
		// Enemies stand at world (x, 0, z); the fight object's y of 1 does not lift them.
		EnemyStandard lizard1 = Standard("Lizard1", fight1, -2, 30, Enemy.PickSymbols.HorizontalLane, enumVisual.Lizard);
		lizard1.lockLookAtWaypoint = true;
		// This 90° turn replaces the 180° that MakeEnemy set.
		lizard1.transform.rotation = Quaternion.Euler(0, 90, 0);
		EnemyStandard lizard2 = Standard("Lizard2", fight1, 2, 30, Enemy.PickSymbols.Circle, enumVisual.Riflezard);
		// Lizard2 lists Lizard1 as an enemy whose death comes before its spawn.
		lizard2.enemiesDeathBeforeSpawn.Add(lizard1);
		// A fight event: duration 0, looking at the fight and naming it as the fight.
		Waypoint saloon = Wp<Waypoint>("Saloon", path1, ref last, 0, 20, Ev(fight1, 0, fight1));
		saloon.hideBlackBars = true;
		saloon.headLookSettings = HeadLookSettingsEnum.Nervous;

		// Rest is made without events because its potion needs Corral, which comes later; its
		// events are set once the potion exists.
		Waypoint rest = Wp<Waypoint>("Rest", path1, ref last, 1, 26);
		Transform fight2 = Make("Fight2", null, 6, 1, 46).transform;
		EnemyStandard snake = Standard("Snake1", fight2, 4, 46, Enemy.PickSymbols.VerticalLane, enumVisual.Snakezard);
		snake.canHide = true;
		snake.overWriteAttackTimers = true;
		snake.timeInPreAttack = 3;
		snake.delayBeforeShoot = 5;
		snake.hideAnimation = Enemy.HideAnimations.HideLeft;
		// placed on a rock, marked to be snapped to the ground by the editor (`edit`), as the bridge waypoint below
		snake.transform.position = new Vector3(4, 2, 46);
		snake.lockToEnemyHeight = true;
		EnemyStandard toad = Standard("Toad1", fight2, 12, 48, Enemy.PickSymbols.Triangle, enumVisual.Toad);
		// The toad walks from OW1 (9, 0, 46) to OW2 (7, 0, 44) at speed 2.
		toad.moveStartWaypoint = Chain<ObjectWaypoint>("OW", Make("Toad1Path", null).transform, 2, new Vector3(9, 0, 46), new Vector3(7, 0, 44));
		Waypoint corral = Wp<Waypoint>("Corral", path1, ref last, 4, 36, Ev(fight2, 0, fight2));
		corral.hideBlackBars = true;
		corral.headLookSettings = HeadLookSettingsEnum.Frightened;
		// The potion is shown from Rest and hidden at Corral.
		HealthPickable potion = Pickup<HealthPickable>("Potion", Make("SaloonPorch", null).transform, 2, 1.2f, 29, rest, corral);
		rest.events = new[] { Ev(potion.transform, 4) };
		Wp<Waypoint>("Exit1", path1, ref last, 6, 50).duration = 0.5f;

		// chapter 2: canyon, a bonus, a disguised enemy, a creaking bridge
		CameraPath path2 = Make("Chapter2", null).AddComponent<CameraPath>();
		// path1 hands over to path2; clearing last makes Entry2 the start of path2.
		path1.nextPath = path2;
		last = null;
		Transform mesa = Prop("Mesa", 6, 10, 120);
		WaypointChapter entry2 = Wp<WaypointChapter>("Entry2", path2, ref last, 6, 60, Ev(mesa, 3));
		Transform fight3 = Make("Fight3", null, 6, 1, 86).transform;
		// This enemy is made through MakeEnemy rather than Standard, so its visual is set by hand.
		HealthStandard rifle = MakeEnemy<HealthStandard>("Rifle1", fight3, 8, 86, Enemy.PickSymbols.Cross, "Riflezard");
		rifle.visual = enumVisual.Riflezard;
		EnemyChameleon cactus = MakeEnemy<EnemyChameleon>("Cactus", fight3, 4, 84, Enemy.PickSymbols.N, "Lizard");
		// The chameleon gets all twelve scenery meshes.
		cactus.meshOriginalVisual = sceneryMeshes;
		cactus.alwaysShown = false;
		cactus.visual = enumVisual.Lizard;
		cactus.originalVisual = EnemyChameleon.originalVisuals.Cactus2;
		// reveal starts with no look target; the Bonus is assigned to it further down, since the
		// Bonus can only be made once Canyon and Ambush exist.
		Waypoint.WaypointEvent reveal = Ev(null, 4);
		reveal.CameleonToActivate = cactus;
		Waypoint canyon = Wp<Waypoint>("Canyon", path2, ref last, 6, 70, reveal);
		Waypoint ambush = Wp<Waypoint>("Ambush", path2, ref last, 6, 76, Ev(fight3, 0, fight3));
		ambush.hideBlackBars = true;
		ambush.headLookSettings = HeadLookSettingsEnum.Nervous;
		reveal.lookAtTarget = Pickup<ScorePickable>("Bonus", Make("CanyonLedge", null).transform, 7.5f, 1.5f, 74, canyon, ambush).transform;
		Waypoint bridge = Wp<Waypoint>("Bridge", path2, ref last, 6, 92, Ev(null, 2));
		// Footstep audio is turned off for this waypoint.
		bridge.walkAudioEnabled = false;
		bridge.transform.position = new Vector3(6, 2.3f, 92);
		bridge.lockToCharacterHeight = true;
		Wp<Waypoint>("Exit2", path2, ref last, 6, 100).duration = 0.5f;
		// Skip2 is made after Exit2, so Entry2's next waypoint, Canyon, is already linked; Entry2
		// and Skip2 both get chapter 2.
		WaypointChapter skip2 = Skip("Skip2", path2, entry2, mesa, 2);

		// chapter 3: the boss and its waves, then the end
		CameraPath path3 = Make("Chapter3", null).AddComponent<CameraPath>();
		path2.nextPath = path3;
		last = null;
		Transform mine = Prop("Mine", 6, 3, 160);
		WaypointChapter entry3 = Wp<WaypointChapter>("Entry3", path3, ref last, 6, 110, Ev(mine, 3));
		Transform bossLook = Make("BossLook", null, 6, 1.5f, 132).transform;
		Transform bossFight = Make("BossFight", null, 6, 0, 140).transform;
		BossEnemy boss = MakeEnemy<BossEnemy>("Boss", bossFight, 6, 150, Enemy.PickSymbols.Randomize, "Boss");
		// FindChild relies on MakeEnemy having named the child "Visual".
		Transform armor = Make("Armor", boss.transform.FindChild("Visual")).transform;
		string[,] pieces = { { "Head", "HeadPiece" }, { "Chest", "ChestPlate" } };
		for (int i = 0; i < 2; i++)
		{
			// Head sits at y 2.2 and Chest at 1.2 under Armor; each piece is given the Sparks
			// particle system as hitFX.
			GameObject armour = Make(pieces[i, 1], Make(pieces[i, 0], armor, 0, 2.2f - i).transform);
			armour.AddComponent<MeshFilter>().mesh = new Mesh { name = pieces[i, 1] };
			Shown(armour, pieces[i, 1]);
			armour.AddComponent<CollisionFX>().hitFX = particles.GetComponent<ParticleSystem>();
		}
		// One symbol list per boss phase, holding one, two and one symbols.
		Enemy.PickSymbols[][] phases = {
			new[] { Enemy.PickSymbols.Square },
			new[] { Enemy.PickSymbols.Check, Enemy.PickSymbols.Diamond },
			new[] { Enemy.PickSymbols.M } };
		for (int p = 0; p < 3; p++)
		{
			Transform list = Make("symbolListPhase" + (p + 1), boss.transform, 0, 2.6f).transform;
			for (int i = 0; i < phases[p].Length; i++)
				SymbolPlane("symbolPlane", Make("symbolParent" + (i + 1), list, 1.2f * i - 0.6f * (phases[p].Length - 1)).transform);
		}
		boss.symbolPickPhase1.AddRange(phases[0]);
		boss.symbolPickPhase2.AddRange(phases[1]);
		boss.symbolPickPhase3.AddRange(phases[2]);
		ObjectBossWaypoint bossStart = Chain<ObjectBossWaypoint>("BW", Make("BossPath", null).transform, 5,
			new Vector3(6, 0, 142), new Vector3(6, 0, 134), new Vector3(12, 0, 140), new Vector3(6, 0, 134), new Vector3(12, 0, 140), new Vector3(6, 0, 134));
		// Every boss waypoint after BW1, five in all, is marked stopForBossPhaseAfterFinish; the
		// cast holds because Chain made each one an ObjectBossWaypoint.
		for (ObjectWaypoint w = bossStart.nextWaypoint; w != null; w = w.nextWaypoint)
			((ObjectBossWaypoint)w).stopForBossPhaseAfterFinish = true;
		boss.moveBossStartWaypoint = bossStart;
		Enemy.PickSymbols[] waveSymbols = { Enemy.PickSymbols.DiagonalLaneLeft, Enemy.PickSymbols.LessThan, Enemy.PickSymbols.MoreThan };
		Transform[] waves = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			waves[i] = Make("Wave" + (i + 1), null, 6, 0, 131).transform;
			// The three wave roots share (6, 0, 131); wave i holds one Lizard at x 2 + 4i, z 130 +
			// i, each with its own symbol.
			Standard("Lizard", waves[i], 2 + 4 * i, 130 + i, waveSymbols[i], enumVisual.Lizard);
		}
		boss.firstEnemyWave = waves[0];
		boss.secondEnemyWave = waves[1];
		boss.thirdEnemyWave = waves[2];
		// Three identical fight events, each looking at BossLook with BossFight as the fight.
		Waypoint arena = Wp<Waypoint>("Arena", path3, ref last, 6, 120, Ev(bossLook, 0, bossFight), Ev(bossLook, 0, bossFight), Ev(bossLook, 0, bossFight));
		arena.hideBlackBars = true;
		arena.headLookSettings = HeadLookSettingsEnum.Frightened;
		// The damsel, the captured boss and the Twitter pickable all start inactive and are held
		// by End.
		Transform damsel = Prop("Damsel", 4.5f, 1, 136, false);
		WaypointHideBoss victory = Wp<WaypointHideBoss>("Victory", path3, ref last, 6, 126, Ev(null, 2));
		victory.boss = boss.transform;
		WaypointEnd end = Wp<WaypointEnd>("End", path3, ref last, 6, 130, Ev(damsel, 0));
		end.duration = 20;
		end.bossCaptured = Prop("BossCaptured", 7.5f, 1, 136, false);
		end.damsel = damsel;
		Transform twitter = Prop("Twitter", 6, 0.8f, 133, false);
		twitter.gameObject.layer = 12;
		twitter.gameObject.AddComponent<BoxCollider>();
		// PickerID 6 is the same ID as the menu's Tweet button.
		twitter.gameObject.AddComponent<loadingManager>().PickerID = 6;
		end.mTwitter = twitter.gameObject;
		// Skip3 is made after End, so Entry3's next waypoint is linked; Entry3 and Skip3 both get
		// chapter 3.
		WaypointChapter skip3 = Skip("Skip3", path3, entry3, mine, 3);

		rig.startPath = path1;
		rig.chapter2 = path2;
		rig.chapter3 = path3;
		// The rig gets the skip entries, not Entry2 or Entry3 themselves.
		rig.chapter2Waypoint = skip2;
		rig.chapter3Waypoint = skip3;

		// effects: the twelve game sounds, and custom ones bound to a waypoint or an enemy
		FXManager fxManager = Make("FXManager", null).AddComponent<FXManager>();
		Transform t = fxManager.transform;
		fxManager.enemySpawn = Sfx("EnemySpawn", t);
		fxManager.enemyDeath = Sfx("EnemyDeath", t);
		fxManager.enemyTransition = Sfx("EnemyTransition", t, 0.2f);
		fxManager.playerShoot = Sfx("PlayerShoot", t);
		fxManager.playerHit = Sfx("PlayerHit", t);
		fxManager.playerDeath = Sfx("PlayerDeath", t, 1.5f);
		fxManager.drawMiss = Sfx("DrawMiss", t);
		fxManager.drawPerfect = Sfx("DrawPerfect", t);
		fxManager.drawGood = Sfx("DrawGood", t);
		fxManager.drawSuccess = Sfx("DrawSuccess", t);
		fxManager.pickableHealth = Sfx("PickableHealth", t);
		fxManager.pickableScore = Sfx("PickableScore", t);
		fxManager.customContainer = Make("Custom", t).transform;
		// The custom effects target the Bridge waypoint, Lizard1, Entry3 and Arena, which all
		// exist by this point; that is why the effects are built last.
		Word("BridgeCreak", fxManager.customContainer, bridge.transform, SoundWordType.CricCrac, new Vector3(6, 1.5f, 96), 2.5f);
		Word("LizardPow", fxManager.customContainer, lizard1.transform, SoundWordType.Pow, new Vector3(-2, 2.5f, 30), 0.2f);
		Word("DamselHelp", fxManager.customContainer, entry3.transform, SoundWordType.Help, new Vector3(4.5f, 2.5f, 136), 1);
		Sfx("BossRoar", fxManager.customContainer, 2).target = arena.transform;
	}
}
