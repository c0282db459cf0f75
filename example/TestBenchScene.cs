// The legacy test bench "TestBench" (level 6) built in code: the timeline camera, the symbol test enemies, the symbol editor and the developer tools.
// "PencilCam" looks at the bench from z = -10; the camera's shots go round it and stop for the standard and three-planes enemies.
using System.Collections.Generic;
using UnityEngine;

public static class TestBenchScene
{
	public static void Register()
	{
		// Build is handed over, not run here: the scene's objects are made only when the host
		// builds level 6.
		Host.AddScene(6, "TestBench", Build);
	}

	// a legacy enemy: Animation, AudioSource, Drawing, "Label", "symbolParent/symbolPlane" and a blood effect
	static T Legacy<T>(string name, float x, EnemyController.enumDifficulty difficulty, bool bench = true) where T : EnemyController
	{
		// Each enemy is a root object at (x, 0, 0); its AudioSource holds a half-second clip and
		// does not play on its own.
		GameObject go = MergedScene.Make(name, null, x, 0, 0);
		go.AddComponent<Animation>();
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip("EnemyShoot", 0.5f);
		source.playOnAwake = false;
		T enemy = go.AddComponent<T>();
		enemy.difficulty = difficulty;
		enemy.testWithEditor = bench;
		// Only bench enemies get a Drawing component; an enemy made with bench false has none and
		// testWithEditor off.
		if (bench)
			go.AddComponent<Drawing>();
		GameObject label = MergedScene.Make("Label", go.transform, 0, 2, 0);
		label.AddComponent<TextMesh>();
		MergedScene.Shown(label, "Label");
		// The symbol plane hangs under symbolParent one unit above the enemy, and the label sits
		// two units above.
		GameObject plane = MergedScene.Make("symbolPlane", MergedScene.Make("symbolParent", go.transform, 0, 1, 0).transform);
		MergedScene.Shown(plane, "Symbol");
		plane.AddComponent<Animation>();
		GameObject blood = MergedScene.Make("Blood", go.transform);
		MergedScene.Shown(blood, "Blood");
		enemy.bloodEffect = blood;
		return enemy;
	}

	static Timeline Shot(transitionType type, int length, bool fadeIn = false, bool fadeOut = false)
	{
		Timeline t = new Timeline();
		t.Transition = type;
		// QuickCut and StopForCombat never get a Length, so the length passed for them, 0 in
		// Build, is ignored.
		if (type != transitionType.QuickCut && type != transitionType.StopForCombat)
			t.Length = length;
		t.FadeIn = fadeIn;
		t.FadeOut = fadeOut;
		return t;
	}

	static void Build()
	{
		MergedScene.Prefabs();
		// One 1-by-1 texture named Fade serves as both the camera's fadeTexture and the Fade GUI
		// texture.
		Texture2D black = new Texture2D(1, 1) { name = "Fade" };

		// the bench: four enemies take the test symbols, "EnemyToCompare" gives the tolerances
		EnemyControllerStandard standard = Legacy<EnemyControllerStandard>("EnemyStandard", -6, EnemyController.enumDifficulty.Medium);
		standard.visual = EnemyControllerStandard.enumVisual.Visual3;
		standard.canHide = true;
		standard.hidingType = EnemyControllerStandard.enumHidingType.Right;
		EnemyControllerThreePlanes threePlanes = Legacy<EnemyControllerThreePlanes>("EnemyThreePlanes", -2, EnemyController.enumDifficulty.Easy);
		threePlanes.initialColor = Color.white;
		// y is lowered before each use, so head, chest and bottom sit at 0, -0.5 and -1 under the
		// three-planes enemy.
		float y = 0.5f;
		foreach (string part in new[] { "head", "chest", "bottom" })
			MergedScene.Shown(MergedScene.Make(part, threePlanes.transform, 0, y -= 0.5f, 0), "Lizard_" + part);
		Legacy<EnemyControllerStandard>("EnemyLizard", 2, EnemyController.enumDifficulty.VeryEasy).visual = EnemyControllerStandard.enumVisual.Lizard;
		Legacy<EnemyControllerStandard>("EnemyVisual2", 6, EnemyController.enumDifficulty.Hard).visual = EnemyControllerStandard.enumVisual.Visual2;
		EnemyControllerStandard compare = Legacy<EnemyControllerStandard>("EnemyToCompare", 10, EnemyController.enumDifficulty.Easy, false);
		compare.missImportance = 6;
		compare.percentageMultiplier = 1.5f;
		compare.addNumber = 40;
		MergedScene.Make("TestDrawingFiller", null).AddComponent<TestDrawingFiller>().m_ContainerPath = "TestSymbols";

		// the timeline camera: shot 0 is the start pose, each later shot is reached as its timeline says
		GameObject cam = MergedScene.Make("Main Camera", null);
		// Tagged MainCamera so Camera.main finds it, which the tap points printed by the screen
		// command need.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().playOnAwake = false;
		MasterCamera master = cam.AddComponent<MasterCamera>();
		cam.AddComponent<visualWaypoint>();
		master.shootSound = new AudioClip("Shoot", 0.5f);
		master.fadeTexture = black;
		// Timelines, positions and rotations are matched by index, seven of each, so a shot added
		// to one list needs an entry in the other two.
		Timeline start = Shot(transitionType.Linear, 60);
		start.Title = "Start ->";
		Timeline custom = Shot(transitionType.Custom, 90, true, true);
		// Flat at the start, slope 2 at the end: the curve gives 0.25 at time 0.5, rising slowly
		// first and fast last.
		custom.TransitionCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2));
		Timeline combat = Shot(transitionType.StopForCombat, 0);
		// Only the standard and three-planes enemies go into the combat shot's list; the other
		// three are left out.
		combat.EnemyList = new List<EnemyController> { standard, threePlanes };
		master.m_Timelines = new List<Timeline> { start, Shot(transitionType.Linear, 90, false, true), custom,
			Shot(transitionType.CutAndWait, 600, true), Shot(transitionType.QuickCut, 0), combat, Shot(transitionType.Linear, 60) };
		// Shots 4 and 5 share the pose (0, 2, -12), so the combat stop happens where the quick cut
		// lands.
		master.m_CameraShotsPosition = new List<Vector3> { new Vector3(0, 2, -20), new Vector3(10, 2, -20), new Vector3(10, 2, -10),
			new Vector3(0, 6, -12), new Vector3(0, 2, -12), new Vector3(0, 2, -12), new Vector3(0, 2, -6) };
		master.m_CameraShotsRotation = new List<Quaternion> { Quaternion.identity, Quaternion.Euler(0, -25, 0), Quaternion.Euler(0, -45, 0),
			Quaternion.Euler(20, 0, 0), Quaternion.identity, Quaternion.identity, Quaternion.identity };
		GameObject fade = MergedScene.Make("Fade", null, 0.5f, 0.5f, 0);
		fade.AddComponent<GUITexture>().texture = black;

		// the drawing camera, with the symbol editor saving every finished drawing
		GameObject pencilCam = MergedScene.Make("PencilCam", null, 0, 1, -10);
		pencilCam.AddComponent<Camera>();
		VisualDraw draw = pencilCam.AddComponent<VisualDraw>();
		draw.pencilInstance = MergedScene.pencil;
		draw.feedback = MergedScene.feedback;
		// The tables are filled before the Game object is made at the end of this block, since
		// Game's Awake reads these arrays from this VisualDraw.
		SymbolTables.Apply(draw);
		draw.drawNow = true;
		pencilCam.AddComponent<DrawingController>().inputPath = new List<Vector2>();
		pencilCam.AddComponent<SymbolEditor>();
		MergedScene.Make("Game", null).AddComponent<Game>();

		// the developer tools; the ease demo moves a GUI marker across the screen
		GameObject ease = MergedScene.Make("EaseTypeDemo", null);
		EaseTypeDemo demo = ease.AddComponent<EaseTypeDemo>();
		// Start and end lie at 0.1 and 0.9 across at height 0.2; the target starts on the start
		// point, scaled to 0.05 by 0.05.
		demo.start = MergedScene.Make("EaseStart", ease.transform, 0.1f, 0.2f, 0).transform;
		demo.end = MergedScene.Make("EaseEnd", ease.transform, 0.9f, 0.2f, 0).transform;
		GameObject target = MergedScene.Make("EaseTarget", ease.transform, 0.1f, 0.2f, 0);
		target.transform.localScale = new Vector3(0.05f, 0.05f, 1);
		target.AddComponent<GUITexture>().texture = new Texture2D(4, 4) { name = "EaseTarget" };
		demo.target = target.transform;
		demo.easeType = iTween.EaseType.easeInOutSine;
		demo.time = 2;
		GameObject anim = MergedScene.Make("TestAnimation", null, -8, -2, 10);
		anim.AddComponent<Animation>();
		anim.AddComponent<TestAnimation>().m_enemyName = "Lizard";
		MergedScene.Shown(anim, "Lizard");
		MergedScene.Make("AudioSourceFactory", null).AddComponent<AudioSourceFactory>();
		GameObject soundTest = MergedScene.Make("SoundTest", null, 0, 0, 5);
		SoundFX sound = MergedScene.Make("SoundFX", soundTest.transform).AddComponent<SoundFX>();
		sound.clip = new AudioClip("TestSound", 0.5f);
		// The SoundFX is a child of SoundTest and targets its parent, at (0, 0, 5).
		sound.target = soundTest.transform;
		soundTest.AddComponent<SoundTest>().soundFX = sound;

		// an object walking three waypoints; the middle one is marked to snap onto the ground
		GameObject ground = MergedScene.Make("Ground", null, 0, -6, 20);
		// Scaled to 40 by 1 by 20 around y -6, so with a unit BoxCollider its top is at y -5.5,
		// the height of the outer waypoints and the walker.
		ground.transform.localScale = new Vector3(40, 1, 20);
		ground.AddComponent<BoxCollider>();
		// Waypoints are made last first so each can be linked to the next: 1 to 2 to 3, and 3
		// links to none; the middle one is 2.5 above the ground top.
		ObjectWaypoint last = MergedScene.Make("ObjectWaypoint 3", null, 8, -5.5f, 24).AddComponent<ObjectWaypoint>();
		ObjectWaypoint middle = MergedScene.Make("ObjectWaypoint 2", null, 0, -3, 24).AddComponent<ObjectWaypoint>();
		middle.nextWaypoint = last;
		middle.lockYPosition = true;
		ObjectWaypoint first = MergedScene.Make("ObjectWaypoint 1", null, -8, -5.5f, 24).AddComponent<ObjectWaypoint>();
		first.nextWaypoint = middle;
		foreach (ObjectWaypoint w in new[] { first, middle, last })
			w.moveSpeed = 8;
		// The walker starts at x -8 like waypoint 1, but at z 20 against the waypoints' 24.
		GameObject walker = MergedScene.Make("ObjectWaypointTest", null, -8, -5.5f, 20);
		MergedScene.Shown(walker, "Crate");
		walker.AddComponent<ObjectWaypointTest>().startWaypoint = first;

		GameObject visible = MergedScene.Make("isVisibleTest", null, -4, -2, 10);
		MergedScene.Shown(visible, "Visible");
		visible.AddComponent<isVisibleTest>();
		GameObject rotate = MergedScene.Make("Rotate", null, 0, -2, 10);
		MergedScene.Shown(rotate, "Wheel");
		rotate.AddComponent<Rotate>().speed = new Vector3(0, 90, 0);
		GameObject uvs = MergedScene.Make("UvsOffset", null, 4, -2, 10);
		MergedScene.Shown(uvs, "Water");
		UvsOffset offset = uvs.AddComponent<UvsOffset>();
		offset.m_speed = 1;
		offset.m_direction = new Vector2(1, 0);
		GameObject billboard = MergedScene.Make("Billboard", null, 8, -2, 10);
		MergedScene.Shown(billboard, "Billboard");
		billboard.AddComponent<Billboard>();
	}
}
