// The main game scene "Merged", played through the example's typed commands.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MainGameTests
{
	// the shapes of the atlas, drawn small in the middle of the screen
	const string H = "draw 400,320 560,320\n", V = "draw 480,380 480,260\n", Back = "draw 420,380 540,260\n";
	const string O = "draw 480,380 438,362 420,320 438,278 480,260 522,278 540,320 522,362 480,380\n";
	const string Tri = "draw 480,370 440,290 520,290 480,370\n", Sq = "draw 430,370 430,270 530,270 530,370 430,370\n";
	const string Check = "draw 420,330 450,280 540,400\n", Diamond = "draw 480,390 420,320 480,250 540,320 480,390\n";
	const string Less = "draw 540,380 420,320 540,260\n", N = "draw 430,260 430,380 530,260 530,380\n";
	const string M = "draw 420,260 420,380 480,310 540,380 540,260\n", Cross = "draw 420,320 540,320\n" + V;
	const string Skip = "tap 922 602\nwait 1\n";

	// the first fight of chapter 1, won after Lizard1 has shot once
	const string Fight1 = "load 2\nwait 16\n" + H + "wait 0.5\n" + O;

	// the boss from the start of chapter 3: phase 1, wave 1, phase 2, wave 2, phase 3
	const string Boss = "wait 7.5\nscreen\n" + Sq + "wait 2\nscreen\n" + Back + "wait 3.8\nscreen\n" + Check + "wait 0.3\n" + Diamond +
		"wait 1.5\nscreen\n" + Less + "wait 3.8\nscreen\n" + M + "wait 1\nscreen\nwait 5\nscreen\n";

	static string[] Screens(string output)
	{
		return Regex.Matches(output, @"screen: PencilCam camera.*\n(screen: (?!PencilCam camera).*\n)*").Select(m => m.Value).ToArray();
	}

	static void Before(string output, string first, string then)
	{
		Assert.Contains(first, output);
		Assert.True(output.IndexOf(then, output.IndexOf(first) + first.Length) > 0, then + " after " + first);
	}

	[Fact]
	public void CameraWalksThePathAndPlaysItsEvents()
	{
		string o = Runner.Run("load 2\nframes 3\nscreen\nwait 7\nscreen\nwait 4\nscreen\nwait 6\nscreen\n");
		string[] s = Screens(o);
		Assert.Contains("Main Camera camera pos=0,2,0", s[0]);
		Assert.Contains("BlackBars/BarTop guitexture tex=Black tap=480,592", s[0]);
		Assert.DoesNotContain("Tumbleweed", s[0]);
		// the scripted event: the tumbleweed shows, rolls along its object waypoints, under hidden bars
		Assert.Contains("Main Camera camera pos=0,2,10", s[1]);
		Assert.Contains("screen: Tumbleweed/Mesh renderer mat=Tumbleweed", s[1]);
		Assert.Contains("BarTop guitexture tex=Black tap=480,688", s[1]);
		Assert.Contains("[anim] Tumbleweed Tumbleweed_Roll", o);
		Assert.Contains("[audio] Footsteps Step", o);
		// the next waypoint starts its fight
		Assert.Contains("Main Camera camera pos=0,2,20", s[2]);
		Assert.Contains("screen: Fight1/Lizard1/symbolParent/symbolPlane", s[2]);
		Assert.DoesNotContain("Tumbleweed", s[3]);
	}

	[Fact]
	public void ChapterImageAndMusic()
	{
		string o = Runner.Run("load 2\nframes 1\nscreen\nwait 1.5\nscreen\nwait 3\nscreen\nwait 1\nscreen\nwait 2\nscreen\n");
		// the image fades in from 1 s to 3 s and out from 5 s to 7 s
		Assert.Equal(new[] { "0.00", "0.27", "1.00", "0.75", "0.00" }, Regex.Matches(o, "HUD/Chapter guitexture tex=Chapter1 tap=480,384 alpha=(.*)").Select(m => m.Groups[1].Value));
		Before(o, "[audio] start Chapter1_Intro", "screen: PencilCam");
		Before(o, "screen: PencilCam", "[audio] loop Chapter1_Loop");
		o = Runner.Run("load 2\n" + Skip + "screen\n");
		Assert.Contains("[audio] start Chapter2_Intro", o);
		Assert.Contains("screen: HUD/Chapter guitexture tex=Chapter2", o);
	}

	[Fact]
	public void EnemiesShootHideRunAndWaitForEachOther()
	{
		string o = Runner.Run("load 2\nwait 14.65\nscreen\nwait 1.35\nscreen\n" + H + "wait 0.5\nscreen\n" + O + "wait 1.5\nscreen\nwait 1.5\nscreen\nwait 15\nscreen\n");
		string[] s = Screens(o);
		Before(o, "[anim] Visual Enemy1_Spawn", "[anim] symbolPlane Symbol_warning_1");
		Before(o, "[anim] Visual Enemy1_PreAttack", "[anim] Visual Enemy1_Shoot");
		// the shot: hit flash, then a heart lost
		Assert.Contains("screen: HUD/HitFx guitexture tex=RedFlash", s[0]);
		Assert.DoesNotContain("HitFx", s[1]);
		Assert.Contains("HUD/Heart5 renderer mat=HeartGrey", s[1]);
		Assert.Contains("Lives guitext \"Lives : 4 / 5\"", s[1]);
		// the camera shake ends in the enemy's afterShake, which logs and puts the camera back
		Before(o, "[anim] Visual Enemy1_Shoot", "[log] Allo");
		// Lizard2 waits for Lizard1's death
		Assert.DoesNotContain("Fight1/Lizard2", s[1]);
		Assert.Contains("screen: Fight1/Lizard2/symbolParent/symbolPlane", s[2]);
		// the fight ends 2 s after its last death
		Assert.Contains("Main Camera camera pos=0,2,20", s[3]);
		Assert.DoesNotContain("Main Camera camera pos=0,2,20", s[4]);
		// the second fight: the snake hides after shooting and comes back, the toad runs
		Assert.Contains("[anim] Visual Enemy1_Running", o);
		Before(o, "[anim] Visual Enemy1_Hide_left", "[anim] Visual Enemy1_Unhide_left");
		Assert.Contains("HUD/Heart2 renderer mat=HeartGrey", s[5]);
	}

	[Fact]
	public void DrawingTheShapeKillsAndAWrongShapeMisses()
	{
		string o = Runner.Run("load 2\nwait 11.5\n" + O + "wait 0.5\nscreen\npress 400 320\nmove 480 320\nmove 560 320\nscreen\nrelease\nframes 2\nscreen\nwait 2\nscreen\n");
		string[] s = Screens(o);
		// a circle against the horizontal line: miss feedback and a logged miss, nobody dies
		Before(o, "[analytics] Behavior Behavior PatternMiss Chapter1Saloon 1", "DrawMiss");
		Assert.Contains("screen: Fight1/Lizard1/symbolParent/symbolPlane", s[0]);
		Assert.Contains("screen: PencilCam/Pencil(Clone) renderer", s[1]);
		// the line kills: death clip, 450 points counted up on the HUD, strokes cleared
		Assert.Single(Regex.Matches(o, @"Enemy1_Death"));
		Assert.Contains("DrawPerfect", o);
		Assert.DoesNotContain("Pencil(Clone)", s[2]);
		Assert.DoesNotContain("Lizard1/symbolParent", s[2]);
		Assert.Matches("Score guitext \"([1-9][0-9]|[1-3][0-9][0-9]|4[0-4][0-9])\"", s[2]);
		Assert.Contains("Score guitext \"450\"", s[3]);
	}

	[Fact]
	public void ChameleonAndTwoStrokeSymbols()
	{
		string o = Runner.Run("load 2\n" + Skip + "wait 2\nscreen\nwait 3\nscreen\nwait 5\nscreen\n" + H + "wait 1\nscreen\n" + N + "wait 1\nscreen\n" + Cross + "wait 1\nscreen\n");
		string[] s = Screens(o);
		Assert.DoesNotContain("Cactus", s[0]);
		// revealed as scenery: the middle part alone with the chosen mesh, no top, bottom, legs, effects nor symbol
		Assert.Matches("^screen: Fight3/Cactus/Visual/parent_middle/middle renderer .*mesh=Cactus2$", Regex.Match(s[1], "screen: Fight3/Cactus/.*").Value);
		Assert.Single(Regex.Matches(s[1], "Fight3/Cactus/"));
		Assert.Contains("screen: Fight3/Cactus/symbolParent/symbolPlane", s[2]);
		Assert.Contains("screen: Fight3/Rifle1/symbolParent/symbolPlane", s[2]);
		// one stroke of the cross kills nothing
		Assert.Contains("PatternMiss Chapter2Ambush", o);
		Assert.Contains("Rifle1/symbolParent", s[3]);
		Assert.Contains("Cactus/symbolParent", s[3]);
		// the N kills the chameleon only, the two strokes of the cross the other
		Assert.DoesNotContain("Cactus/symbolParent", s[4]);
		Assert.Contains("Rifle1/symbolParent", s[4]);
		Assert.DoesNotContain("Rifle1/symbolParent", s[5]);
	}

	[Fact]
	public void BossPhasesWavesAndDeath()
	{
		string o = Runner.Run("load 2\n" + Skip + Skip + Boss);
		string[] s = Screens(o);
		Assert.Contains("[audio] Audio Source 2 BossRoar", o);
		Before(o, "[anim] Visual Boss_walking", "[anim] symbolPlane Symbol_spawning");
		Assert.Contains("screen: BossFight/Boss/symbolListPhase1/symbolParent1/symbolPlane", s[0]);
		// the square hits it, the helmet falls, it retreats and the first wave comes
		Assert.Contains("[audio] Main Camera Gunshot\n[anim] Visual Boss_hit1", o);
		Assert.Contains("screen: HeadPiece renderer", s[1]);
		Assert.Contains("screen: BossFight/Boss/Visual/Armor/Chest/ChestPlate", s[1]);
		Assert.DoesNotContain("symbolListPhase1", s[1]);
		Assert.Contains("Wave1/Lizard/Visual", o);
		Assert.Contains("symbolListPhase2/symbolParent2/symbolPlane", s[2]);
		Assert.Contains("screen: ChestPlate renderer", s[3]);
		Assert.Contains("symbolListPhase3/symbolParent1/symbolPlane", s[4]);
		Assert.Contains("screen: Wave3/Lizard/symbolParent/symbolPlane", s[4]);
		// its death kills the third wave; a later waypoint hides it
		Before(o, "[anim] Visual Boss_walking\n[anim] Visual Enemy1_Death\n[anim] Visual Boss_Death", "[analytics] Behavior Behavior PlayTime");
		Assert.DoesNotContain("Wave3", s[5]);
		Assert.DoesNotContain("BossFight", s[6]);
		Assert.Contains("Score guitext \"2550\"", s[6]);
	}

	[Fact]
	public void BossMissLeavesTheNextDrawingToScore()
	{
		// a wrong shape on the boss is a miss, and the square drawn next still hits it
		string o = Runner.Run("load 2\n" + Skip + Skip + "wait 7.5\n" + O + "wait 1.5\n" + Sq + "wait 2\n");
		Before(o, "PatternMiss Chapter3Arena 1", "[audio] Main Camera Gunshot\n[anim] Visual Boss_hit1");
		Assert.Single(Regex.Matches(o, "PatternMiss"));
	}

	[Fact]
	public void PotionAndBonus()
	{
		string o = Runner.Run(Fight1 + "wait 3\nscreen\ntap 665 211\nframes 1\nscreen\n");
		string[] s = Screens(o);
		Assert.Contains("screen: SaloonPorch/Potion renderer mat=Potion", s[0]);
		Assert.Contains("HUD/Heart5 renderer mat=HeartGrey", s[0]);
		Assert.Contains("PickableHealth", o);
		Assert.Contains("HUD/Heart5 renderer mat=HeartRed", s[1]);
		Assert.Contains("Lives guitext \"Lives : 5 / 5\"", s[1]);
		Assert.DoesNotContain("Potion", s[1]);
		// left alone with a heart missing, it logs NotPicked where it hides
		o = Runner.Run(Fight1 + "wait 10\n");
		Assert.Contains("[analytics] Behavior Behavior HealthPotion_SaloonPorch NotPicked 1", o);
		// a bonus adds 1000
		o = Runner.Run("load 2\n" + Skip + "wait 5\ntap 608 319\nwait 2\nscreen\n");
		Assert.Contains("PickableScore", o);
		Assert.Contains("Score guitext \"1000\"", o);
	}

	[Fact]
	public void HeartsAndDeathRestartTheChapter()
	{
		string o = Runner.Run("load 2\nwait 30\nscreen\nwait 6\nscreen\n");
		string[] s = Screens(o);
		Assert.Contains("HUD/Heart2 renderer mat=HeartGrey", s[0]);
		Assert.Contains("HUD/Heart1 renderer mat=HeartRed", s[0]);
		Assert.Equal(5, Regex.Matches(o, "PlayerHit").Count);
		Before(o, "[analytics] Progress Progress Death Chapter1 1", "[level] 1 Loading\n");
		Before(o, "PlayerDeath", "[level] 1 Loading");
		Before(o, "[level] 1 Loading", "[level] 2 Merged");
		Assert.Contains("Main Camera camera pos=0,2,0", s[1]);
		Assert.DoesNotContain("HeartGrey", s[1]);
		Assert.Contains("PlayedChapter Chapter1 2", o);
	}

	[Fact]
	public void SkipChapterAndBackToMenu()
	{
		string o = Runner.Run("load 2\n" + Skip + "screen\n" + Skip + "screen\n" + Skip + "screen\ntap 38 602\n");
		string[] s = Screens(o);
		Assert.Contains("PlayedChapter Chapter2 1", o);
		Assert.Contains("Main Camera camera pos=6,2,60", s[0]);
		Assert.Contains("PlayedChapter Chapter3 1", o);
		Assert.Contains("Main Camera camera pos=6,2,110", s[1]);
		Assert.Contains("PlayedChapter Chapter1 2", o);
		Assert.Contains("Main Camera camera pos=0,2,0", s[2]);
		Assert.Equal(4, Regex.Matches(o, @"\[level\] 2 Merged").Count);
		Assert.Equal("[level] 0 Menu", Regex.Matches(o, @"\[level\] .*").Last().Value);
	}

	[Fact]
	public void WholeGameToTheEndAndBackToTheMenu()
	{
		string prefs = Runner.NewPrefs();
		string o = Runner.Run(Fight1 + "wait 3\ntap 665 211\nwait 7\n" + Tri + V + "wait 10\ntap 432 235\nwait 8\n" + N + "wait 1\n" + Cross +
			"wait 13.5\n" + Boss + "wait 9\nscreen\nwait 3.5\nscreen\n", prefs);
		Before(o, "[audio] loop Chapter1_Loop", "[audio] start Chapter2_Intro");
		Before(o, "[audio] loop Chapter2_Loop", "[audio] start Chapter3_Intro");
		Assert.Equal(10, Regex.Matches(o, @"\[anim\] Visual \w*_Death").Count);
		string end = Screens(o).Last();
		Assert.Contains("screen: Damsel renderer", end);
		Assert.Contains("screen: BossCaptured renderer", end);
		Assert.Contains("screen: Twitter renderer", end);
		Before(o, "[analytics] Behavior Behavior PlayTime 0 1", "[analytics] Progress Progress EndGame EndGame 1\n[level] 0 Menu");
		Assert.Contains("screen: Rewards/GoldenReward renderer mat=GoldStar", o.Substring(o.LastIndexOf("[level] 0 Menu")));
		o = Runner.Run("wait 0.1\nscreen\n", prefs);
		Assert.Contains("MissionRank guitext \"Mission rank: 1\"", o);
	}

	[Fact]
	public void SoundsWordsAndPooledSources()
	{
		string o = Runner.Run("load 2\nwait 0.2\nevent Windmill play 0.5\nwait 1\nevent Windmill stop\nwait 10.3\n" + H + "wait 0.5\nscreen\nwait 3\nscreen\nwait 3\n");
		string[] s = Screens(o);
		Assert.Contains("[audio] Audio Source 1 Wind", o);
		Before(o, "[audio] Windmill WindmillCreak", "[audio] Windmill stop");
		Assert.Contains("[audio] Audio Source 2 EnemySpawn", o);
		// sources go back to the pool and are used again
		Assert.Matches(@"\[audio\] Audio Source 1 (?!Wind)", o);
		Assert.Contains("screen: FXManager/Custom/LizardPow/Sound Word 1 renderer mat=SoundWord tex=Pow", s[0]);
		Assert.DoesNotContain("Sound Word", s[1]);
	}

	[Fact]
	public void AnimationEventTargetsUvsMeshesAndTestKeys()
	{
		const string visual = "event Fight1/Lizard1/Visual ";
		string o = Runner.Run("load 2\nwait 12\n" + visual + "Activate FX\n" + visual + "HideObject parent_top/top\nscreen\n" + visual + "ShowObject parent_top/top\n" +
			visual + "Desactivate FX\n" + visual + "Fall FX/Bang_1A\n" + visual + "Visible 1\n" + visual + "Resume\nframes 2\nscreen\nframes 2\nscreen\nframes 16\nscreen\nframes 2\nscreen\n" +
			visual + "GoToFrameAndStop 7\n" + visual + "ChangeMesh_Top Shoot\nevent Fight1/Lizard2/Visual ChangeMesh_Top Shoot\n" + H + "wait 1\nscreen\nkey Alpha1\nkey Keypad4\n");
		string[] s = Screens(o);
		Assert.Contains("screen: Fight1/Lizard1/Visual/FX/Lizard renderer mat=Bang", s[0]);
		Assert.Contains("screen: Fight1/Lizard1/Visual/FX/Bang_1A/Bang renderer", s[0]);
		Assert.DoesNotContain("Lizard1/Visual/parent_top", s[0]);
		Assert.Contains("screen: Fight1/Lizard1/Visual/parent_top/top", s[1]);
		Assert.DoesNotContain("Lizard1/Visual/FX", s[1]);
		// resumed, the sheet steps a frame every 0.06 s; then it stays on the frame asked (7 of 4 x 4)
		Assert.Contains("screen: Fight1/Lizard1/Visual renderer mat=LizardSheet uv=0.25,0.75", s[1]);
		Assert.Contains("screen: Fight1/Lizard1/Visual renderer mat=LizardSheet uv=0.50,0.75", s[2]);
		// the last frame (11) is shown before the sheet starts over at frame 1
		Assert.Contains("screen: Fight1/Lizard1/Visual renderer mat=LizardSheet uv=0.50,0.25", s[3]);
		Assert.Contains("screen: Fight1/Lizard1/Visual renderer mat=LizardSheet uv=0.00,0.75", s[4]);
		Assert.Contains("screen: Fight1/Lizard1/Visual renderer mat=LizardSheet uv=0.50,0.50", s[5]);
		// the top part's mesh by state and visual; the sky scrolls
		Assert.Contains("screen: Fight1/Lizard1/Visual/parent_top/top renderer mat=Lizard mesh=Lizard_top_Shoot", s[5]);
		Assert.Contains("screen: Fight1/Lizard2/Visual/parent_top/top renderer mat=Riflezard mesh=Riflezard_top_Shoot", s[5]);
		// the symbol's billboard faces the camera: its rotation is the camera's turned half round
		Assert.Contains("Main Camera camera pos=0,2,20 rot=5,0,0", s[0]);
		Assert.Contains("screen: Fight1/Lizard1/symbolParent/symbolPlane renderer mat=Symbols tex=Symbol_Atlas uv=0.00,0.75 rot=355,180,0", s[0]);
		Assert.Contains("screen: Sky renderer mat=Sky tex=Clouds uv=0.18,0.00", s[0]);
		Assert.Contains("screen: Sky renderer mat=Sky tex=Clouds uv=0.22,0.00", s[5]);
		Assert.Contains("[anim] Lizard Lizard_Spawn_Side", o);
		Assert.Contains("[anim] Lizard Lizard_Unhide_left", o);
		Assert.DoesNotContain("[error]", o);
	}
}
