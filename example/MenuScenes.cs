// The menu-side scenes built in code: Menu, Loading, Shop, IxsaRia, Credits (and the Credits/Section prefab).
// The menu cameras are orthographic with one world unit per screen pixel, the screen centre at the origin.
using UnityEngine;

/// <summary>
/// Register hands the host one builder per scene index, plus the Credits/Section prefab, and each
/// builder only creates and wires objects. Sprite-like objects go through Shown, which turns a
/// pixel position into a world one. Pickables go through Button, which adds the collider and layer
/// the picking ray needs, then the behaviour. GUI elements go through Gui and Label at viewport
/// points instead. Menu is the largest builder: title buttons, a mission selector that starts
/// inactive, two cheat buttons and reward parts that start inactive. The other builders follow the
/// same pattern on a smaller scale.
/// </summary>
public static class MenuScenes
{
	/// <summary>
	/// Index 2 is left free here; MergedScene registers its "Merged" scene under it, the level the
	/// Loading scene's loadingManager names.
	/// </summary>
	public static void Register()
	{
		Host.AddScene(0, "Menu", Menu);
		Host.AddScene(1, "Loading", Loading);
		Host.AddScene(3, "Shop", Shop);
		Host.AddScene(4, "IxsaRia", IxsaRia);
		Host.AddScene(5, "Credits", CreditsScene);
		Host.AddPrefab("Credits/Section", SectionPrefab());
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	// an object drawn at screen pixel (x, y) with a w x h box
	static GameObject Shown(string name, GameObject parent, float x, float y, float w, float h, string art, float z = 0)
	{
		GameObject go = Make(name, parent);
		// Example: pixel (480, 320) lands at the origin, the screen centre, and pixel (30, 610) at
		// (-450, 290); z is passed through unchanged.
		go.transform.position = new Vector3(x - 480, y - 320, z);
		go.transform.localScale = new Vector3(w, h, 1);
		// Each object gets its own material, and only the material's name identifies the art; no
		// texture is set.
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = art };
		return go;
	}

	// a pickable: collider on layer 12, which PickableController's ray looks for
	static T Button<T>(string name, GameObject parent, float x, float y, string art, float w = 160, float h = 60, float z = 0) where T : Component
	{
		GameObject go = Shown(name, parent, x, y, w, h, art, z);
		go.layer = 12;
		go.AddComponent<BoxCollider>();
		// Returns the added behaviour so callers can set its fields directly.
		return go.AddComponent<T>();
	}

	static Camera MainCamera(bool picking)
	{
		GameObject go = Make("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// The orthographic size is half the view height, so 640 units span the height, matching
		// the 320 that Shown subtracts from y.
		cam.orthographicSize = 320;
		// Menu, Shop and IxsaRia pass true; Loading and Credits get a camera without the
		// PickableController.
		if (picking)
			go.AddComponent<PickableController>();
		return cam;
	}

	static void Speaker(string name)
	{
		AudioSource source = Make(name).AddComponent<AudioSource>();
		source.playOnAwake = false;
		// Each sound gets its own object named after its half-second clip, with playOnAwake off so
		// it does not start on load.
		source.clip = new AudioClip(name, 0.5f);
	}

	// GUI elements sit at a viewport point; a GUITexture's scale is its viewport size
	static GameObject Gui(string name, GameObject parent, float vx, float vy, float w = 1, float h = 1)
	{
		GameObject go = Make(name, parent);
		// Viewport coordinates run from 0 to 1 from the bottom-left, so (0.5, 0.5) is the screen
		// centre.
		go.transform.position = new Vector3(vx, vy, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	static GUIText Label(string name, GameObject parent, float vx, float vy, int size)
	{
		GUIText text = Gui(name, parent, vx, vy).AddComponent<GUIText>();
		text.fontSize = size;
		return text;
	}

	static Texture2D Art(string name)
	{
		// Only the name identifies the art; the pixels are left as created.
		return new Texture2D(4, 4) { name = name };
	}

	static void Menu()
	{
		// first, so that it updates before the picks: a reward that a pick pushes shows on the reloaded menu
		RewardManager rewards = Make("Rewards").AddComponent<RewardManager>();
		Camera cam = MainCamera(true);
		GameObject camShop = Make("CamShop");
		// The shop camera sits 2000 units below the title camera; TitleScreen gets both.
		camShop.transform.position = new Vector3(0, -2000, -10);
		camShop.AddComponent<Camera>().orthographic = true;
		Speaker("ButtonClick");
		Speaker("RewardSound");

		GameObject group = Make("ButtonGroup");
		GameObject selector = Make("MissionSelector");

		TitleScreen play = Button<TitleScreen>("Play", group, 480, 420, "PlayButton");
		play.CamStart = cam;
		play.CamShop = camShop.GetComponent<Camera>();
		play.MissionSelector = selector;
		play.ButtonGroup = group;
		// names and ids are paired by index: for example, i = 2 makes "Tweet" at pixel (580, 220)
		// with PickerID 6, the same ID the Twitter pickable gets at the end of the Merged scene.
		string[] names = { "Shop", "IxsaRia", "Tweet", "Reset" };
		int[] ids = { 3, 2, 6, 4 };
		for (int i = 0; i < 4; i++)
		{
			loadingManager button = Button<loadingManager>(names[i], group, 180 + 200 * i, 220, names[i] + "Button");
			button.PickerID = ids[i];
			button.loadingTexture = Art("Loading");
		}
		// The Credits button is a viewport GUITexture rather than a pickable collider.
		GameObject credits = Gui("Credits", group, 0.5f, 0.08f, 0.2f, 0.08f);
		credits.AddComponent<GUITexture>().texture = Art("CreditsButton");
		credits.AddComponent<CreditsButton>();
		GUIText rank = Label("MissionRank", group, 0.02f, 0.95f, 24);
		rank.gameObject.AddComponent<SetMissionRankLevel>();
		rank.gameObject.AddComponent<DynamicTextFontSize>();

		GameObject loadingSymbol = Shown("LoadingSymbol", selector, 860, 80, 80, 80, "Loading");
		// The loading symbol is built with its renderer off and is handed to both ChapterPicking
		// buttons below.
		loadingSymbol.renderer.enabled = false;
		GameObject enter = Gui("Enter", selector, 0.5f, 0.5f, 0.25f, 0.1f);
		enter.AddComponent<GUITexture>().texture = Art("EnterButton");
		// Enter gets a plain BoxCollider rather than going through Button, so it stays off layer
		// 12; Back is a normal pickable.
		enter.AddComponent<BoxCollider>();
		ChapterPicking enterGame = enter.AddComponent<ChapterPicking>();
		ChapterPicking back = Button<ChapterPicking>("Back", selector, 120, 80, "BackButton");
		back.ID = ChapterPicking.CHAPTER_BUTTON_IDS.Back;
		foreach (ChapterPicking picking in new[] { enterGame, back })
		{
			picking.MissionSelector = selector;
			picking.ButtonGroup = group;
			picking.LoadingSymbol = loadingSymbol;
		}
		// The selector and its children start inactive; TitleScreen and both ChapterPicking
		// buttons hold the selector and the button group.
		selector.SetActive(false);

		// The cheat buttons have no parent, so deactivating the button group or the selector does
		// not hide them; they sit in the top corners.
		CheatResetSave reset = Button<CheatResetSave>("CheatReset", null, 30, 610, "CheatReset", 40, 40);
		reset.OptionType = CheatResetSave.CHEAT_TYPE.ResetSave;
		CheatResetSave advance = Button<CheatResetSave>("CheatAdvance", null, 930, 610, "CheatAdvance", 40, 40);
		advance.OptionType = CheatResetSave.CHEAT_TYPE.AdvanceLevel;
		advance.gameObject.AddComponent<CheatAdvanceRank>();

		rewards.BoutonGroup = group;
		// The background is a full-screen 960 x 640 pickable at z 5, beyond the panels at z 2 and
		// the stars at z 0.
		rewards.Background = Button<FeedbackPopup>("Background", rewards.gameObject, 480, 320, "RewardBackground", 960, 640, 5).gameObject;
		rewards.Background.GetComponent<FeedbackPopup>().HitId = FeedbackPopup.FEEDBACK_POPUP_HITZONE.Background;
		// Both stars share one spot; RewardManager holds them as separate objects.
		rewards.GoldenReward = Shown("GoldenReward", rewards.gameObject, 480, 380, 200, 200, "GoldStar");
		rewards.SilverReward = Shown("SilverReward", rewards.gameObject, 480, 380, 200, 200, "SilverStar");
		rewards.GoldenReward.AddComponent<EvenRewardPlaySound>();
		rewards.SilverReward.AddComponent<EvenRewardPlaySound>();
		rewards.FeedbackPopup = Make("FeedbackPopup", rewards.gameObject);
		rewards.RatingPopup = Make("RatingPopup", rewards.gameObject);
		Shown("Panel", rewards.FeedbackPopup, 480, 320, 500, 300, "FeedbackPanel", 2);
		Shown("Panel", rewards.RatingPopup, 480, 320, 500, 300, "RatingPanel", 2);
		Button<FeedbackPopup>("Facebook", rewards.FeedbackPopup, 480, 260, "FacebookButton").HitId = FeedbackPopup.FEEDBACK_POPUP_HITZONE.Facebook;
		Button<FeedbackPopup>("Rating", rewards.RatingPopup, 480, 260, "RatingButton").HitId = FeedbackPopup.FEEDBACK_POPUP_HITZONE.Rating;
		// All five reward parts are deactivated only after their children are built.
		foreach (GameObject shown in new[] { rewards.Background, rewards.GoldenReward, rewards.SilverReward, rewards.FeedbackPopup, rewards.RatingPopup })
			shown.SetActive(false);
	}

	static void Loading()
	{
		MainCamera(false);
		loadingManager loading = Shown("Loading", null, 860, 80, 80, 80, "Spinner").AddComponent<loadingManager>();
		loading.gameObject.AddComponent<BoxCollider>();
		// This loadingManager sits on the spinner at pixel (860, 80) and names "Merged" with
		// PickerID 1; the camera here has no picking controller.
		loading.PickerID = 1;
		loading.levelName = "Merged";
		loading.loadingTexture = Art("Loading");

		GameObject demo = Make("DrawingDemo");
		demo.AddComponent<loadingScreenDrawing>();
		GameObject holder = Shown("PencilHolder", demo, 600, 300, 20, 20, "PencilHolder");
		foreach (string pencil in new[] { "Pencil", "Pencil2" })
		{
			GameObject go = Make(pencil, holder);
			// Both pencils sit at the holder's own position, and each leaves its own trail.
			go.transform.localPosition = Vector3.zero;
			go.AddComponent<TrailRenderer>().sharedMaterial = new Material { name = "PencilTrail" };
		}

		GameObject enemy = Make("Enemy 1");
		enemy.transform.position = new Vector3(-200, 0, 0);
		GameObject visual = Make("Visual", enemy);
		visual.AddComponent<Animation>();
		string[] parts = { "bottom", "middle", "top" };
		for (int i = 0; i < 3; i++)
			Shown(parts[i], Make("parent_" + parts[i], visual), 280, 200 + 80 * i, 80, 80, "Enemy1_" + parts[i]);
		GameObject symbol = Make("symbolParent", enemy);
		Shown("symbolPlane", symbol, 280, 480, 80, 80, "Symbol");
		symbol.SetActive(false);
	}

	static void Shop()
	{
		MainCamera(true);
		Speaker("ButtonClick");
		GameObject main = Make("Main");
		GameObject items = Make("Items", main);
		GameObject labels = Make("Labels", main);
		GameObject popup = Make("PopupScreen");
		GameObject[] itemLabels = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			itemLabels[i] = Make("Label" + (i + 1), labels);
			Label("Score", itemLabels[i], 0, 0, 24);
			Label("ScoreShadow", itemLabels[i], 0, 0, 24);
			// The items form a 3 x 2 grid: i % 3 picks the column at x 200, 480 or 760, and i < 3
			// puts the item in the top row at y 440. For example, Item5 (i = 4) is at pixel (480,
			// 240), world (0, -80).
			BuyButton item = Button<BuyButton>("Item" + (i + 1), items, 200 + 280 * (i % 3), i < 3 ? 440 : 240, "Item" + (i + 1), 160, 120);
			item.ItemID = i + 1;
			item.ItemName = "Item" + (i + 1);
			item.ScoreLabel = itemLabels[i];
			item.PopupScreen = popup;
		}
		// Items use IDs 1 to 6; Exit and the popup buttons use negative IDs.
		Button<BuyButton>("Exit", main, 120, 80, "ExitButton").ItemID = -1;

		Label("ScoreShadow", popup, 0.5f, 0.85f, 24);
		RegisterForm form = Gui("RegisterForm", popup, 0.5f, 0.5f).AddComponent<RegisterForm>();
		form.PopupScreen = popup;
		// The form and all three popup buttons share the first item's label.
		form.ScoreLabel = itemLabels[0];
		GameObject buttons = Make("Buttons", popup);
		int[] ids = { -3, -4, -2 };
		string[] names = { "Close", "Community", "Setup" };
		for (int i = 0; i < 3; i++)
		{
			// Setup (i = 2) gets a bare BuyButton, so it has no renderer, collider or layer 12.
			BuyButton button = i < 2 ? Button<BuyButton>(names[i], buttons, 160 + 640 * i, 80, names[i] + "Button") : Make(names[i], buttons).AddComponent<BuyButton>();
			button.ItemID = ids[i];
			button.PopupScreen = popup;
			button.ScoreLabel = itemLabels[0];
		}
	}

	static void IxsaRia()
	{
		MainCamera(true);
		Speaker("ButtonClick");
		Button<IxsaRiaButton>("Exit", null, 120, 80, "ExitButton").ButtonID = -1;
		string[] names = { "NunAttack", "SpaceShooter", "Community" };
		for (int i = 0; i < 3; i++)
			Button<IxsaRiaButton>(names[i], null, 240 + 240 * i, 380, names[i] + "Button", 200, 200).ButtonID = i + 1;
	}

	static TextMesh Text(string name, GameObject parent, float x)
	{
		GameObject go = Make(name, parent);
		// x is a local offset from the parent; with no parent it is the world x.
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Font" };
		TextMesh text = go.AddComponent<TextMesh>();
		text.fontSize = 32;
		text.characterSize = 10;
		return text;
	}

	static GameObject SectionPrefab()
	{
		GameObject go = new GameObject("Section");
		Section section = go.AddComponent<Section>();
		// Title sits 400 units left of Names on the same row.
		section.title = Text("Title", go, -400);
		section.names = Text("Names", go, 0);
		return go;
	}

	static void CreditsScene()
	{
		Camera cam = MainCamera(false);
		Credits credits = Make("Credits").AddComponent<Credits>();
		credits._camera = cam;
		credits.endi = Shown("endi", null, 480, 400, 300, 150, "EndiLogo").transform;
		credits.partners = Shown("partners", null, 480, 0, 600, 200, "Partners").transform;
		// thanks has no parent, so -300 is its world x.
		credits.thanks = Text("thanks", null, -300).transform;
	}
}
