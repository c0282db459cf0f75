// The menu side, played through the example's typed commands.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test runs the example through Runner.Run with a typed script and checks the printed log.
/// The prefs file path passed in is what carries saved values from one run to the next, so tests
/// needing history either prefill it with Prefs or reuse one path across runs.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Builds n identical tap commands at one point; for example, Taps(3, "930 610") gives three
	/// "tap 930 610" lines. Used where a count of taps unlocks something.
	/// </summary>
	static string Taps(int n, string at)
	{
		return string.Concat(Enumerable.Repeat("tap " + at + "\n", n));
	}

	// each `screen` block, in order
	static string[] Screens(string output)
	{
		// A block starts at a "screen: Main Camera" line and takes the following "screen:" lines
		// up to the next such line. Index i is therefore the i-th screen command only if every
		// dump lists that camera first.
		return Regex.Matches(output, @"screen: Main Camera.*\n(screen: (?!Main Camera).*\n)*").Select(m => m.Value).ToArray();
	}

	/// <summary>
	/// Every space becomes a tab, so "i TotalScore 6000" is stored as type, key and value separated
	/// by tabs. A value holding a space would be split too.
	/// </summary>
	static string Prefs(string lines)
	{
		string file = Runner.NewPrefs();
		File.WriteAllText(file, lines.Replace(' ', '\t'));
		return file;
	}

	[Fact]
	public void TitleScreenCountsLaunchesAndOpensTheMissionSelector()
	{
		string prefs = Runner.NewPrefs();
		// The tap at 480,420 leaves the title for the mission selector, so the second block must
		// show the Enter button and none of the menu buttons.
		string o = Runner.Run("frames 1\nscreen\ntap 480 420\nscreen\n", prefs);
		Assert.StartsWith("[level] 0 Menu", o);
		Assert.Contains("[analytics] page TitleScreen", o);
		Assert.Contains("[analytics] Progress Progress Launch TitleScreen 1", o);
		Assert.Contains("screen: Main Camera camera", o);
		Assert.DoesNotContain("screen: CamShop", o);
		Assert.Contains("[audio] ButtonClick ButtonClick", o);
		string after = Screens(o)[1];
		Assert.Contains("screen: MissionSelector/Enter guitexture tex=EnterButton tap=480,320", after);
		Assert.DoesNotContain("ButtonGroup/", after);
		// A second run on the same prefs file reads the launch count saved by the first, so this
		// run logs 2.
		Assert.Contains("Launch TitleScreen 2", Runner.Run("frames 1\n", prefs));
	}

	[Fact]
	public void ChapterSelectGoesBackOrEntersTheGame()
	{
		// The tap at 120,80 on the selector goes back: the menu buttons return and no selector
		// part remains.
		string o = Runner.Run("frames 1\ntap 480 420\ntap 120 80\nscreen\n");
		Assert.Contains("screen: ButtonGroup/Play", o);
		Assert.DoesNotContain("MissionSelector/", o);
		// a second tap while the level loads starts nothing more
		o = Runner.Run("frames 1\ntap 480 420\ntap 480 320\nscreen\ntap 480 320\nframes 2\n");
		Assert.Contains("screen: MissionSelector/LoadingSymbol", o);
		Assert.Single(Regex.Matches(o, @"\[analytics\] Progress Progress StartGame StartGame 0\n"));
		Assert.EndsWith("[level] 1 Loading\n", o);
		// a 40-pixel swipe is not a tap
		o = Runner.Run("frames 1\ntap 480 420\npress 460 320\nmove 500 320\nrelease\nframes 1\n");
		Assert.DoesNotContain("StartGame", o);
	}

	[Fact]
	public void LoadingScreenLoadsTheGameAndPlaysTheDrawingDemo()
	{
		// Fires the DrawingDemo's animation events by hand. The first group turns Pencil2's trail
		// on, detaches Pencil, and spawns and hides the enemy; the second group undoes each of
		// these. The three blocks show the states before, during and after.
		string o = Runner.Run("load 1\nframes 1\nscreen\n" +
			"event DrawingDemo ActivateTrail Pencil2\nevent DrawingDemo RemoveFromParent Pencil\nevent DrawingDemo SpawnEnemy\nevent DrawingDemo HideEnemy\nscreen\n" +
			"event DrawingDemo DesactivateTrail Pencil2\nevent DrawingDemo RetrieveParent Pencil\nevent DrawingDemo KillEnemy\nevent DrawingDemo UnHideEnemy\nscreen\nframes 5\n");
		string[] screens = Screens(o);
		Assert.Contains("screen: DrawingDemo/PencilHolder/Pencil2 renderer trail=off", screens[0]);
		Assert.DoesNotContain("symbolPlane", screens[0]);
		Assert.Contains("screen: DrawingDemo/PencilHolder/Pencil2 renderer trail=on", screens[1]);
		Assert.Contains("screen: Pencil renderer", screens[1]);
		Assert.Contains("screen: Enemy 1/symbolParent/symbolPlane", screens[1]);
		Assert.DoesNotContain("parent_top/top", screens[1]);
		Assert.Contains("screen: DrawingDemo/PencilHolder/Pencil renderer", screens[2]);
		Assert.DoesNotContain("symbolPlane", screens[2]);
		Assert.Contains("screen: Enemy 1/Visual/parent_top/top", screens[2]);
		Assert.Contains("[anim] Visual Enemy1_Shoot", o);
		Assert.Contains("[anim] Visual Enemy1_Death", o);
		// When the demo's frames run out, the loader logs Instruction Pre and loads level 2 right
		// after the enemy top's last screen line.
		Assert.Contains("screen: Enemy 1/Visual/parent_top/top renderer mat=Enemy1_top\n[analytics] Progress Progress Instruction Pre 0\n[level] 2 Merged", o);
		Assert.Contains("[analytics] Progress Progress Instruction Post", o);
		// the spinner shows after 0.1 s while the game loads
		Assert.Contains("screen: Loading renderer mat=Spinner tex=Loading", Runner.Run("load 1\nframes 4\nscreen\n"));
	}

	[Fact]
	public void MenuButtonsLoadResetAndTweet()
	{
		// The tap at 180,220 hits the shop button; its texture turns to Loading before level 3
		// loads two frames later.
		string o = Runner.Run("frames 1\ntap 180 220\nscreen\nframes 2\n");
		Assert.Contains("screen: ButtonGroup/Shop renderer mat=ShopButton tex=Loading", o);
		Assert.Contains("[level] 3 Shop", o);
		Assert.Contains("Instruction LoadIxsaRia 0\n[level] 4 IxsaRia", Runner.Run("frames 1\ntap 380 220\nframes 2\n"));
		// The prefill holds non-default values so the reset tapped at 780,220 can be seen to write
		// defaults. DeathCount and Item go back to -1 and NextSilver to 5000, not 0.
		string prefs = Prefs("i EndGame 3\ni Item 2\ni DeathCount 7\nf PlayTime 99.5\ni ClickedRating 1\n");
		string[] screens = Screens(Runner.Run("frames 1\ntap 780 220\nscreen\nload 0\nframes 1\nscreen\n", prefs));
		Assert.DoesNotContain("ButtonGroup/Reset", screens[0]);
		Assert.Contains("\"Mission rank: 0\"", screens[1]);
		string saved = File.ReadAllText(prefs);
		foreach (string value in new[] { "LaunchCount\t0", "DeathCount\t-1", "EndGame\t0", "Item\t-1", "TotalScore\t0", "NextSilver\t5000", "PlayTime\t0", "ClickedRating\t0", "PlayedChapter3\t0" })
			Assert.Contains(value, saved);
		// repeated tweets post each of the four messages, encoded
		string[] urls = Regex.Matches(Runner.Run("frames 1\n" + Taps(20, "580 220")), @"\[url\] (.*)").Select(m => m.Groups[1].Value).ToArray();
		// Twenty taps give twenty urls but only four distinct ones, so the messages repeat. With
		// no url holding a space, '#' or apostrophe, each must be percent-encoded (%20, %23, %27).
		Assert.Equal(20, urls.Length);
		Assert.Equal(4, urls.Distinct().Count());
		Assert.Contains(urls, url => url.StartsWith("http://twitter.com/home?status=Yeeee%20Haa!%20%23"));
		Assert.Contains(urls, url => url.Contains("It%27s"));
		Assert.All(urls, url => Assert.DoesNotMatch("[ #']", url));
	}

	[Fact]
	public void RewardsAndPopupsQueueAndClose()
	{
		// the end of a game (the main scene's WaypointEnd) with a total past the silver threshold
		string o = Runner.Run("load Merged\nevent Chapter3/End doEnd\nframes 3\nscreen\nevent Rewards/GoldenReward PlayRewardSound\n" +
			"wait 4\nscreen\nwait 4\nscreen\ntap 480 500\nframes 1\nscreen\n", Prefs("i TotalScore 6000\n"));
		// The blocks in order: the golden reward over a 0.74-alpha background; the silver one 4 s
		// later; the feedback popup after another 4 s; then the menu once the tap at 480,500
		// closes it.
		string[] screens = Screens(o);
		Assert.Contains("screen: Rewards/Background renderer mat=RewardBackground alpha=0.74", screens[0]);
		Assert.Contains("screen: Rewards/GoldenReward", screens[0]);
		Assert.DoesNotContain("ButtonGroup/", screens[0]);
		Assert.Contains("[audio] RewardSound RewardSound", o);
		Assert.Contains("screen: Rewards/SilverReward", screens[1]);
		Assert.DoesNotContain("screen: Rewards/GoldenReward", screens[1]);
		Assert.Contains("screen: Rewards/FeedbackPopup/Facebook renderer mat=FacebookButton tap=480,260", screens[2]);
		Assert.Contains("alpha=0.75", screens[2]);
		Assert.Contains("[analytics] Behavior Behavior EndGameFeedbackPopup Show 1", o);
		Assert.Contains("screen: ButtonGroup/Play", screens[3]);
		Assert.DoesNotContain("Rewards/", screens[3]);

		// two ends in one run: the feedback popup (count 0) is still pushed when the rating one (count 2) comes
		string prefs = Runner.NewPrefs();
		// Loading Merged again within the run raises the EndGame count to 2. The rating popup
		// shows first, the tap at 480,500 leaves the feedback one, and the tap at 480,260 opens a
		// page and saves ClickedFeedback 1 without any GotoRating.
		o = Runner.Run("load Merged\nevent Chapter3/End doEnd\nframes 1\nload Merged\nframes 1\nevent Chapter3/End doEnd\nframes 1\nwait 4.1\nscreen\n" +
			"tap 480 500\nframes 1\nscreen\ntap 480 260\nframes 1\nscreen\n", prefs);
		Assert.Contains("EndGame EndGame 2", o);
		string[] popups = Screens(o);
		Assert.Contains("screen: Rewards/RatingPopup/Rating", popups[0]);
		Assert.DoesNotContain("FeedbackPopup", popups[0]);
		Assert.Contains("screen: Rewards/FeedbackPopup/Facebook", popups[1]);
		Assert.DoesNotContain("RatingPopup", popups[1]);
		Assert.Contains("[url] https://www.facebook.com/", o);
		Assert.DoesNotContain("GotoRating", o);
		Assert.DoesNotContain("Rewards/", popups[2]);
		Assert.Contains("ClickedFeedback\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void RatingZoneOpensTheStoreAndIsNotAskedAgain()
	{
		// The prefill sets PlayedChapter1 to 2 before the end runs. The tap at 480,260 then logs
		// GotoRating, opens the store page, closes every Rewards part and saves ClickedRating 1.
		string prefs = Prefs("i PlayedChapter1 2\n");
		string o = Runner.Run("load Merged\nevent Chapter3/End doEnd\nframes 1\nwait 4.1\ntap 480 260\nframes 1\nscreen\n", prefs);
		Assert.Contains("[analytics] Behavior Behavior EndGameRatingPopup GotoRating 1\n[url] https://play.google.com/", o);
		Assert.DoesNotContain("Rewards/", Screens(o)[0]);
		Assert.Contains("ClickedRating\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void CheatsAdvanceTheRankAndResetTheSave()
	{
		string prefs = Runner.NewPrefs();
		// Fifteen taps at the top-right corner show CheatAdvance. Ten more, 25 in all, reload the
		// menu and play the golden reward, writing EndGame 1, so the rank reads 1 once 4.1 s have
		// passed.
		string o = Runner.Run("frames 1\nscreen\n" + Taps(15, "930 610") + "screen\n" + Taps(10, "930 610") + "frames 1\nscreen\nwait 4.1\nscreen\n", prefs);
		string[] screens = Screens(o);
		Assert.Contains("screen: ButtonGroup/MissionRank guitext \"Mission rank: 0\" size=32", screens[0]);
		Assert.Contains("screen: CheatAdvance", screens[1]);
		Assert.Equal(2, Regex.Matches(o, @"\[level\] 0 Menu").Count);
		Assert.Contains("screen: Rewards/GoldenReward", screens[2]);
		Assert.Contains("\"Mission rank: 1\"", screens[3]);
		Assert.Contains("EndGame\t1", File.ReadAllText(prefs));

		// At the bottom-left, fourteen taps show CheatReset; the fifteenth hides it and writes
		// EndGame 0 and LaunchCount 0 to the same prefs file.
		o = Runner.Run(Taps(14, "30 610") + "screen\ntap 30 610\nscreen\n", prefs);
		screens = Screens(o);
		Assert.Contains("screen: CheatReset", screens[0]);
		Assert.DoesNotContain("CheatReset", screens[1]);
		Assert.Contains("EndGame\t0", File.ReadAllText(prefs));
		Assert.Contains("LaunchCount\t0", File.ReadAllText(prefs));
	}

	[Fact]
	public void CreditsScrollAndReturnToTheMenu()
	{
		// left alone it eases in and scrolls at full speed, then a second after the end the menu comes back
		string o = Runner.Run("frames 1\ntap 480 51\nscreen\nwait 3\nscreen\nwait 3.5\nscreen\nwait 0.5\nscreen\nwait 0.6\n");
		string[] screens = Screens(o);
		// Reads the camera's integer y from every camera line. It is 0 at the start and below -300
		// after 3 s. It is equal in the last two blocks, where scrolling has ended, and only one
		// menu load follows the last dump.
		int[] y = Regex.Matches(o, "Main Camera camera pos=0,(-?\\d+),").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(0, y[0]);
		Assert.Contains("screen: endi renderer", screens[0]);
		Assert.True(y[1] < -300, "camera at " + y[1] + " after 3 s");
		Assert.Contains("textmesh \"Conception\"", screens[1]);
		Assert.Contains("screen: thanks renderer mat=Font textmesh \"Merci", screens[2]);
		Assert.Equal(y[2], y[3]);
		Assert.Single(Regex.Matches(o, @"\[level\] 0 Menu"), m => m.Index > o.LastIndexOf("screen: "));
		// a drag scrolls by hand
		Assert.Contains("screen: Main Camera camera pos=0,-350,", Runner.Run("frames 1\ntap 480 51\nframes 2\npress 480 300\nmove 480 400\nframes 2\nrelease\nscreen\n"));
		// a short tap after the first second leaves at once, not before
		o = Runner.Run("frames 1\ntap 480 51\ntap 480 300\nwait 1\ntap 480 300\n");
		// The first tap, right after entering, is ignored; the one after 1 s leaves. The run thus
		// logs exactly three level lines: Menu, Credits, Menu.
		Assert.Contains("[level] 5 Credits\n[level] 0 Menu", o);
		Assert.Equal(3, Regex.Matches(o, @"\[level\]").Count);
	}

	[Fact]
	public void ShopShowsPricesAndTheRegisterForm()
	{
		// The prefill makes the Shop Enter count 3 and yields the Buy_4 Item2_2 line. Eleven
		// Backspace keys precede the typed address, which the log shows once it is submitted. The
		// last block shows items again with no popup, and the final tap exits with Shop Exit 3.
		string o = Runner.Run("frames 1\ntap 180 220\nframes 2\nscreen\ntap 480 440\nscreen\n" +
			"tap 480 370\n" + string.Concat(Enumerable.Repeat("key Backspace\n", 11)) + "type me@example.com\ntap 515 250\ntap 800 80\ntap 160 80\nscreen\nwait 2\ntap 120 80\n", Prefs("i Item 2\ni EndGame 4\ni ShopEnter 2\n"));
		Assert.Contains("[analytics] Behavior Behavior Shop Enter 3", o);
		string[] screens = Screens(o);
		Assert.Contains("screen: Main/Labels/Label1/Score guitext \"1.99$\"", screens[0]);
		Assert.Contains("screen: Main/Labels/Label3/ScoreShadow guitext \"0.99$\"", screens[0]);
		Assert.Contains("screen: Main/Labels/Label5/Score guitext \"3.99$\"", screens[0]);
		Assert.Contains("[analytics] Behavior Behavior Buy_4 Item2_2 2\n[analytics] Behavior Behavior BuyTime min0 0", o);
		Assert.Contains("screen: PopupScreen/ScoreShadow guitext \"Hey y'all!", screens[1]);
		Assert.DoesNotContain("Main/", screens[1]);
		Assert.Contains("[log] me@example.com", o);
		Assert.Contains("[url] https://community.example/draw-game", o);
		Assert.Contains("screen: Main/Items/Item2", screens[2]);
		Assert.DoesNotContain("PopupScreen/", screens[2]);
		Assert.Contains("[analytics] Behavior Behavior Shop Exit 3\n[level] 0 Menu", o);
	}

	[Fact]
	public void CrossPromotionCountsClicks()
	{
		// The three taps at y 380 hit the promoted items from left to right. Each logs its click
		// with a count rising 1, 2, 3 before opening its page, and the tap at 120,80 exits with
		// count 3 and loads the menu.
		string o = Runner.Run("frames 1\ntap 380 220\nframes 2\ntap 240 380\ntap 480 380\ntap 720 380\ntap 120 80\n");
		Assert.Contains("[level] 4 IxsaRia\n[analytics] Behavior Behavior IxsaRia Enter 1", o);
		Assert.Contains("IxsaRia NunClicked 1\n[url] market://details?id=com.example.NunAttack", o);
		Assert.Contains("IxsaRia SpaceShooterClicked 2\n[url] market://details?id=com.example.android.SpaceShooter", o);
		Assert.Contains("IxsaRia GotoFacebook 3\n[url] https://community.example/draw-game", o);
		Assert.Contains("IxsaRia Exit 3\n[level] 0 Menu", o);
	}
}
