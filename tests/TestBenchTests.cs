// The legacy test bench and the editor frame, played through the example's typed commands.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TestBenchTests
{
	const string Circle = "draw 480,440 511,436 540,424 565,405 584,380 596,351 600,320 596,289 584,260 565,235 540,216 511,204 480,200 449,204 420,216 395,235 376,260 364,289 360,320 364,351 376,380 395,405 420,424 449,436 480,440\n";
	const string Square = "draw 400,400 560,400 560,240 400,240 400,400\n";

	// a fresh folder for Application.dataPath (the symbol editor saves there) with the "Symbols" folder the code's path names
	static string Data()
	{
		string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "data");
		Directory.CreateDirectory(System.IO.Path.Combine(data, "Symbols"));
		return data;
	}

	static string Bench(string script, string data = null)
	{
		return Runner.Run("load TestBench\n" + script, null, data ?? Data());
	}

	// every value of a group in the output, in order
	static string[] All(string output, string pattern)
	{
		return Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();
	}

	static int Score(string output, string enemy, int index)
	{
		return (int)float.Parse(All(output, "screen: " + enemy + "/Label .*textmesh \"([^\"]*)\"")[index], System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Png(string data, int number)
	{
		return data + "\\Symbols\\Symbol " + number.ToString("000") + ".png";
	}

	[Fact]
	public void TimelineCameraGoesThroughItsShotsFadesAndPauses()
	{
		string o = Bench("wait 1.5\nscreen\nwait 0.5\nscreen\nkey P\nscreen\nwait 2\nscreen\nkey P\nwait 5\nscreen\nwait 8\nscreen\n");
		string[] pos = All(o, "Main Camera camera pos=(\\S+)");
		// linear to shot 1 in 90/60 s; the custom curve eases in (a linear move would be at z -17); paused by P
		Assert.Equal(new[] { "10,2,-20", "10,2,-19" }, pos.Take(2));
		Assert.Equal(pos[2], pos[3]);
		// cut and wait on shot 3, then a quick cut, the stop for combat, and linear to the last shot
		Assert.Equal(new[] { "0,6,-12", "0,2,-6" }, pos.Skip(4));
		// the fade shows as shot 1 fades out; the cut and wait fades in after the custom move's fade-out and holds clear
		string[] fade = All(o, "(Fade guitexture|Main Camera camera)");
		Assert.Equal("Fade guitexture", fade[1]);
		Assert.Equal(6, fade.Count(f => f != "Fade guitexture"));
		Assert.Equal(1, fade.Count(f => f == "Fade guitexture"));
		int combat = o.IndexOf("[anim] EnemyStandard Visual3_2_Spawnright");
		Assert.True(combat > o.IndexOf("pos=0,6,-12") && combat < o.IndexOf("pos=0,2,-6"));
		Assert.Contains("[anim] EnemyThreePlanes _0_Spawn", o);
	}

	[Fact]
	public void TestEnemiesTakeTheFolderSymbolsAndShowTheirScores()
	{
		string o = Bench("frames 1\nscreen\n" + Circle + "frames 15\nscreen\n" + Square + "frames 15\nscreen\nwait 10\n");
		Assert.Equal(new[] { "Circle", "Square", "Triangle", "Z" }, All(o, "symbolPlane renderer mat=Symbol tex=(\\w+)").Take(4));
		Assert.Equal(new[] { "0", "0", "0", "0", "" }, All(o, "Label renderer mat=Label textmesh \"([^\"]*)\"").Take(5));
		// each label ends on the test-validation score, the drawing taken as the target: a circle gives the square 0
		Assert.True(Score(o, "EnemyStandard", 1) >= 50);
		Assert.Equal(0, Score(o, "EnemyThreePlanes", 1));
		Assert.True(Score(o, "EnemyThreePlanes", 2) >= 50);
		Assert.Equal(0, Score(o, "EnemyLizard", 2));
		Assert.Equal("", All(o, "EnemyToCompare/Label .*textmesh \"([^\"]*)\"")[2]);
	}

	[Fact]
	public void SymbolEditorSavesEachDrawingAsA48PixelPng()
	{
		string data = Data();
		Bench(Circle + "frames 15\n" + Square + "frames 15\n", data);
		foreach (int n in new[] { 1, 2 })
		{
			byte[] png = File.ReadAllBytes(Png(data, n));
			Assert.Equal(new byte[] { 0, 0, 0, 48, 0, 0, 0, 48 }, png.Skip(16).Take(8));
		}
		Assert.False(File.Exists(Png(data, 3)));
	}

	[Fact]
	public void EditorFrameDrawsGizmosSnapsAndResizesTimelines()
	{
		string o = Bench("edit\npress 101 585\nedit\nmove 160 585\nedit\nrelease\nedit\npress 139 475\nedit\nmove 300 475\nedit\nrelease\nedit\n");
		Assert.Contains("[gizmos] Main Camera 12", o);
		Assert.Contains("[gizmos] ObjectWaypoint 1 3", o);
		Assert.Contains("[moved] ObjectWaypoint 2 0,-5.5,24", o);
		// in the main game the lock-marked enemy and waypoint snap, the other enemies (Lizard1, Toad1, Rifle1 ...) stay
		Assert.Equal(new[] { "Snake1 4,1,46", "Bridge 6,1.8,92" }, All(Runner.Run("load Merged\nedit\n"), @"\[moved\] ((\w+1|Bridge) .*)"));
		Assert.Contains("[timeline] Main Camera 0 Linear \"Start ->\" bar=10,10,60,30", o);
		string[] linear = All(o, "Main Camera 1 Linear \"[^\"]*\" bar=10,40,(\\d+),30");
		Assert.Equal(new[] { "90", "91", "150", "150", "150", "150", "150" }, linear);
		Assert.Equal(2, Regex.Matches(o, "1 Linear .* resizing").Count);
		// stop for combat keeps its fixed length
		Assert.Equal(7, Regex.Matches(o, "5 StopForCombat \"\\[Stop For Combat\\]\" bar=10,160,130,30").Count);
	}

	[Fact]
	public void EaseDemoReplaysTheMoveWithTheEaseTypeChosen()
	{
		string o = Bench("tap 285 615\nwait 0.5\nscreen\nwait 0.5\nscreen\nwait 1.5\nscreen\ntap 225 615\nwait 0.5\nscreen\nwait 0.5\nscreen\n" +
			"tap 35 615\nwait 0.5\nscreen\nwait 0.5\nscreen\n");
		string[] x = All(o, "EaseTarget guitexture tex=EaseTarget tap=(\\d+),128");
		// "Play", ">" and "<" each replay from the start; the move ends at the end point
		Assert.Equal(new[] { "96", "96", "96" }, new[] { x[0], x[3], x[5] });
		Assert.Equal("864", x[2]);
		// half a second into the move, the next type (easeInExpo) is elsewhere than easeInOutSine, which "<" brings back
		Assert.NotEqual(x[1], x[4]);
		Assert.Equal(x[1], x[6]);
		Assert.NotEqual(x[0], x[1]);
		Assert.Equal(new[] { "easeInOutSine", "easeInOutSine", "easeInOutSine", "easeInExpo", "easeInExpo", "easeInOutSine", "easeInOutSine" }, All(o, "gui label \"(\\w+)\""));
	}
}
