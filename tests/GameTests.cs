// One short test a job of the game, played through the start's own scene and commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test gets a new instance, so this constructor points the prefs at a temp file, deletes it
/// and relaunches before each one; the engine and prefs are static and shared, which is why
/// parallel runs are turned off above.
/// </summary>
public class GameTests {

	/// <summary>
	/// A file of the tests' own, so the program's PLAYERPREFS or playerprefs.txt is never read or
	/// written here.
	/// </summary>
	static string prefs = Path.Combine(Path.GetTempPath(), "pony-tests-playerprefs.txt");

	public GameTests(){
		PlayerPrefs.file = prefs;
		// File.Delete does nothing for a missing file, so each test starts with no saved settings;
		// the launch then writes firstTimeLoad=1, as the first test checks.
		File.Delete(prefs);
		Launch();
	}

	/// <summary>
	/// As a new start of the program: SavedScore loads once a session, so that is undone too.
	/// </summary>
	static void Launch(){
		// Clearing the private static flag by reflection lets the next load read the prefs file
		// again, which the tests that write bestScore and relaunch depend on.
		typeof(SavedScore).GetField("gameLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		SavedScore.bestScore = 0;
		// BuildScene calls Engine.Clear, which resets frame, time, input, pending Invokes and
		// hasQuit, so nothing from the last test leaks in.
		Program.BuildScene();
		// This one frame runs every script's Start, so the title is set up before any test looks
		// at it.
		Program.Do("wait 1");
	}

	/// <summary>
	/// Clicks play and taps; a parked pony hangs kinematic far above the pipes, so they pass it.
	/// </summary>
	static void Run(bool parked){
		// playBtn was built at (0, -2) with a 2 by 1 box, so this click lands on it; the next
		// click, at the origin, is the tap that starts the run.
		Program.Do("click 0 -2");
		Program.Do("click 0 0");
		if(parked){
			// Kinematic keeps gravity off, and at y 50 the pony stays clear of every pipe: a
			// pipe's y stays in [-1.5, 2], its children are 7 away and 10 high, so no box reaches
			// past 14.
			Pony.isKinematic = true;
			Find("Pony").position = new Vector2(-1.85f, 50);
		}
	}

	static Transform Find(string name){
		return GameObject.Find(name).transform;
	}

	static int Order(string name){
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sortingOrder;
	}

	/// <summary>
	/// Engine.Frame clears GUI.drawn before OnGUI, so this is only the last frame's HUD.
	/// </summary>
	static string Hud { get { return string.Join(" ", GUI.drawn); } }
	/// <summary>
	/// Only the pipe clones are parented to PipeHolder, so this is exactly the row of pipes.
	/// </summary>
	static Transform[] Pipes { get { return Find("PipeHolder").Cast<Transform>().ToArray(); } }
	static Rigidbody Pony { get { return GameObject.Find("Pony").GetComponent<Rigidbody>(); } }

	static void Ground(){
		// Low enough that the next frame counts as the pony hitting the ground.
		Find("Pony").position = new Vector2(-1.85f, -5.3f);
		Program.Do("wait 1");
	}

	[Fact]
	public void LaunchShowsTheTitleAndReadsTheBestScore(){
		Assert.Equal(new[]{ 2, 2, -10, -10 }, new[]{ Order("logo"), Order("playBtn"), Order("ponySprite"), Order("TapTap") });
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeLoad"));
		File.WriteAllLines(prefs, new[]{ "firstTimeLoad=1", "bestScore=7" });
		Launch();
		Assert.Equal(7, SavedScore.bestScore);
		Assert.Equal("", Hud);
	}

	[Fact]
	public void PlayButtonHoversAndPreparesARun(){
		SpriteRenderer button = GameObject.Find("playBtn").GetComponent<SpriteRenderer>();
		Program.Do("move 0 -2");
		Assert.Equal("btnOn", button.sprite.name);
		Program.Do("move 3 3");
		Assert.Equal("btnOff", button.sprite.name);
		float bush = Find("bush1").position.x;
		Program.Do("click 0 -2");
		Assert.Equal(new[]{ -10, -10, -2, -4 }, new[]{ Order("logo"), Order("playBtn"), Order("TapTap"), Order("ponySprite") });
		Assert.False(GameObject.Find("playBtn").GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(8, Pipes.Length);
		for(int i = 0; i<8; i++){
			// Pipe i starts at 4.5 + 3.99·i, so pipe 7 starts at 32.43.
			Assert.Equal(4.5f + 3.99f*i, Pipes[i].position.x, 0.001f);
			Assert.Matches("^d[1-4]$", Pipes[i].GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
			Assert.Matches("^u[1-4]$", Pipes[i].GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
		}
		Assert.True(Find("bush1").position.x < bush);
	}

	[Fact]
	public void FirstTapStartsTheRunAndJumps(){
		Program.Do("click 0 -2");
		Program.Do("wait 10");
		// Ten frames with no tap leave the pipes where they were.
		Assert.Equal(4.5f, Pipes[0].position.x, 0.001f);
		Assert.Equal("", Hud);
		Program.Do("click 0 0");
		Assert.Equal(-10, Order("TapTap"));
		Assert.True(Pony.velocity.y > 5);
		Assert.Equal("PASSED 0 [HorseShoe] 0", Hud);
		float shoe = Find("HorseShoe").position.x;
		Program.Do("wait 10");
		// The two click frames plus ten waited ones make 12 frames at 0.0525, so 4.5 − 0.63 =
		// 3.87; the shoe was measured after the click, so it moved 10.
		Assert.Equal(4.5f - 12*0.0525f, Pipes[0].position.x, 0.001f);
		Assert.Equal(shoe - 10*0.0525f, Find("HorseShoe").position.x, 0.001f);
	}

	[Fact]
	public void HeldButtonJumpsOnceNotAboveTheTopAndThePonyTilts(){
		Program.Do("click 0 -2");
		// Holding the button gives one down edge only, so the pony should jump once.
		Input.mouseHeld = true;
		Program.Do("wait 7");
		Assert.Equal(25, Find("Pony").eulerAngles.z, 0.001f);
		Program.Do("wait 13");
		Assert.True(Pony.velocity.y < 4);
		Input.mouseHeld = false;
		Program.Do("wait 60");
		// 310 is a 50 degree nose-down tilt, kept in [0, 360) by the wrap.
		Assert.Equal(310, Find("Pony").eulerAngles.z, 0.001f);
		// The frame's physics lowers the pony a little before its Update reads y.
		Find("Pony").position = new Vector2(-1.85f, 5.8f);
		// At 5.8 the tap must not lift the pony; the velocity stays downward.
		Program.Do("click 0 0");
		Assert.True(Pony.velocity.y < 0);
	}

	[Fact]
	public void PassedPipesScoreOnceAndMoveToTheEnd(){
		Run(true);
		Program.Do("wait 118");
		Assert.StartsWith("PASSED 0 ", Hud);
		Program.Do("wait 1");
		Assert.StartsWith("PASSED 1 ", Hud);
		float last = Pipes[7].position.x;
		Program.Do("wait 50");
		Assert.StartsWith("PASSED 1 ", Hud);
		// A passed pipe is placed one spacing, 3.99, behind the last pipe, which has also moved 50
		// frames.
		Assert.Equal(last - 50*0.0525f + 3.99f, Pipes[0].position.x, 0.001f);
		Assert.InRange(Pipes[0].position.y, -1.5f, 2f);
	}

	[Fact]
	public void ShoeIsCollectedAndComesBackButNotWhileThePipesStop(){
		Run(true);
		Transform shoe = Find("HorseShoe");
		Assert.Contains(Pipes, p => p.position.x > 4 && Math.Abs(shoe.position.x - p.position.x) < 0.9f && Math.Abs(shoe.position.y - p.position.y) < 0.9f);
		shoe.position = Find("Pony").position;
		Program.Do("wait 1");
		Assert.EndsWith("] 1", Hud);
		Program.Do("wait 177");
		// A collected shoe is parked at x −10.
		Assert.Equal(-10, shoe.position.x);
		Program.Do("wait 123");
		Assert.True(shoe.position.x > -3);
		shoe.position = new Vector2(-4.38f, 0);
		Program.Do("wait 299");
		Assert.True(shoe.position.x < -4.4f);
		Program.Do("wait 124");
		Assert.True(shoe.position.x > -3);
		shoe.position = new Vector2(-4.38f, 0);
		// One frame moves the shoe to about −4.43; after the crash it is still left of −4.4 430
		// frames on, so it did not come back.
		Program.Do("wait 1");
		Ground();
		Program.Do("wait 430");
		Assert.True(shoe.position.x < -4.4f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CrashStopsTheRunOnceAndTheGroundOpensThePopUp(bool onPipe){
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Sounds and Debug.Log both print lines, so the console is captured to count crashedMain.
		Console.SetOut(log);
		Run(false);
		if(onPipe){
			// The lower child sits 7 below its pipe, so y + 7 puts that box right on the pony.
			Pipes[0].position = new Vector2(-1.85f, Find("Pony").position.y + 7);
			Program.Do("wait 1");
		}else{
			Ground();
		}
		// These x values must not change once the run has crashed.
		Transform[] still = { Pipes[2], Find("HorseShoe"), Find("bush1") };
		float[] places = still.Select(t => t.position.x).ToArray();
		// A second pipe that meets the crashed pony crashes nothing again.
		Pipes[1].position = new Vector2(-1.85f, Find("Pony").position.y + 7);
		Program.Do("wait 11");
		Assert.Equal(-1.85f, Find("CrashAnim").position.x, 0.001f);
		Program.Do("wait 1");
		Assert.Equal(-10, Find("CrashAnim").position.x);
		float grown = 0;
		// The scale is sampled each frame so the overshoot above 1.3 is seen before it settles at
		// 1.
		for(int i = 0; i<150; i++){
			Program.Do("wait 1");
			grown = Math.Max(grown, Find("endPopUp").localScale.x);
		}
		Console.SetOut(console);
		Assert.Equal(places, still.Select(t => t.position.x));
		Assert.Single(log.ToString().Split('\n'), l => l == "crashedMain");
		Assert.Equal(new Vector2(0, 0), (Vector2)Find("endPopUp").position);
		Assert.True(grown > 1.3f);
		Assert.Equal(1, Find("endPopUp").localScale.x);
		Assert.Equal("0 0", GameObject.Find("scoreTxt").GetComponent<TextMesh>().text + " " + GameObject.Find("bestScoreTxt").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void BeatenBestScoreIsSavedAndALowerOneIsNot(){
		File.WriteAllLines(prefs, new[]{ "firstTimeLoad=1", "bestScore=1" });
		Launch();
		Run(true);
		Program.Do("wait 200");
		Ground();
		Launch();
		// The parked run passed two pipes, beating the stored 1.
		Assert.Equal(2, SavedScore.bestScore);
		Run(false);
		Ground();
		// The new run scored less, so the best stays 2.
		Assert.Equal("2", GameObject.Find("bestScoreTxt").GetComponent<TextMesh>().text);
		Launch();
		Assert.Equal(2, SavedScore.bestScore);
	}

	[Theory]
	[InlineData("click 1.5 1.5")]
	[InlineData("key R")]
	public void CloseButtonAndRKeyStartANewRun(string restart){
		Run(true);
		Find("HorseShoe").position = Find("Pony").position;
		Program.Do("wait 125");
		Assert.Equal("PASSED 1 [HorseShoe] 1", Hud);
		Ground();
		// The close button's offset from the popup is (1.5, 1.5); with the popup moved to (0, 0),
		// the click at (1.5, 1.5) hits it.
		Program.Do(restart);
		Assert.Equal(-10, Find("endPopUp").position.x);
		Assert.Equal(new[]{ -2, -4 }, new[]{ Order("TapTap"), Order("ponySprite") });
		Assert.Equal(4.5f, Pipes[0].position.x, 0.001f);
		Program.Do("click 0 0");
		Assert.Equal("PASSED 0 [HorseShoe] 0", Hud);
	}

	[Fact]
	public void RKeyDoesNothingOnTheTitleAndStopsTheShoeMidRun(){
		Program.Do("key R");
		Assert.Equal(new[]{ 2, 2, -10, -10 }, new[]{ Order("logo"), Order("playBtn"), Order("TapTap"), Order("ponySprite") });
		Run(false);
		Program.Do("wait 30");
		Program.Do("key R");
		Program.Do("wait 1");
		Assert.Equal(-10, Find("HorseShoe").position.x);
	}

	[Fact]
	public void EscapeGoesBackToTheTitleAndQuitsFromIt(){
		Run(false);
		Program.Do("key Escape");
		Program.Do("wait 10");
		Assert.Equal(new[]{ 2, 2, -10, -10 }, new[]{ Order("logo"), Order("playBtn"), Order("ponySprite"), Order("TapTap") });
		Assert.Equal(4.5f, Pipes[0].position.x, 0.001f);
		Assert.False(Application.hasQuit);
		Program.Do("click 0 -2");
		Assert.Equal(-2, Order("TapTap"));
		Program.Do("key Escape");
		// Two Escapes from the ready screen reach hasQuit, while one mid-run left it false.
		Program.Do("key Escape");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void ForegroundPieceLeapfrogsItsPartner(){
		Program.Do("click 0 -2");
		Find("bush1").position = new Vector2(-15.38f, -5.5f);
		Find("greenStuff2").position = new Vector2(-10.5f, -6);
		Program.Do("wait 1");
		// Each piece leapfrogs to its partner plus the spacing set in BuildScene: 22.2 for bushes,
		// 12.63 for green stuff.
		Assert.Equal(Find("bush2").position.x + 22.2f, Find("bush1").position.x, 0.001f);
		Assert.Equal(Find("greenStuff1").position.x + 12.63f, Find("greenStuff2").position.x, 0.001f);
	}
}
