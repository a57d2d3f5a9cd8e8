/*
 * Drives the example's scenes through a scripted player and checks the results through the console
 * log, the loaded scene, root objects and stored PlayerPrefs. The constructor sends console output
 * into a writer for each test, so Lines filters only what that test logged. Run loads a scene and
 * Do passes text commands such as click, key, touch, press and wait to Program in order. Top, On
 * and Script search Player.roots by name, so they need a loaded scene. Parallel runs are off
 * because Console, PlayerPrefs, Time and PlayGamesPlatform.Offline are static, shared state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, played through the example's scenes and a player's input, then the rules that the jobs rest on.</summary>
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with an empty log.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
		// Reset here so that a test which set Offline to true cannot make sign-in fail in the next
		// test.
		PlayGamesPlatform.Offline = false;
	}

	static void Do(params string[] commands) { foreach (var c in commands) Program.Do(c); }
	static void Run(string scene, params string[] commands) { Program.Start(scene); Do(commands); }
	/// <summary>
	/// Splits on '\n' only and keeps lines by prefix, so Lines("Play Games") returns every Play
	/// Games line in logged order.
	/// </summary>
	string[] Lines(string start) => log.ToString().Split('\n').Where(l => l.StartsWith(start)).ToArray();
	/// <summary>
	/// First throws when no root object has the name, which fails the test at once.
	/// </summary>
	static GameObject Top(string name) => Player.roots.First(g => g.name == name);
	static bool On(string name) => Top(name).activeSelf;
	static T Script<T>(string name) => Top(name).GetComponent<T>();
	static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
	static string Scene => Player.scenes[Application.loadedLevel].name;
	/// <summary>
	/// Steps one frame at a time, but stops once Time.time reaches 300, so a condition that never
	/// comes true cannot hang the run.
	/// </summary>
	static void Until(Func<bool> done) { while (!done() && Time.time < 300) Player.Frame(); }
	/// <summary>
	/// Three puzzle clicks, then a wait for the puzzle to finish; the game1 win test runs this
	/// twice to reach the win dialog.
	/// </summary>
	static readonly string[] Solve = { "click -4 1", "click -3 0", "click -2 -1", "wait 0.6" };
	/// <summary>
	/// Picks a song, starts it and waits 2.34 s in all, so a touch right after lands on the first
	/// orb's beat, as in the PERFECT case below (1.9 + 0.44).
	/// </summary>
	static readonly string[] PlaySong3 = { "click -3 -1", "wait 0.1", "click 0 0", "wait 2.34" };

	/// <summary>Taps game0's catcher round until the side on top matches the next block, or until it does not; gives the counts shown.</summary>
	static string[] PlayGame0(bool catchThem) {
		// A set, so each progress text counts once however many frames show it.
		var counts = new System.Collections.Generic.HashSet<string>();
		while (!On("_win") && !On("_lose") && Time.time < 300) {
			// The next block is the active block with the lowest y.
			var next = Player.Active().Where(g => g.tag == "theBlock").OrderBy(g => g.transform.position.y).FirstOrDefault();
			// The catcher side on top is the one with the highest y, the last after sorting by
			// ascending y.
			var top = Player.Active().Where(g => g.GetComponent<game0_catch>()).OrderBy(g => g.transform.position.y).Last();
			// With catchThem true, taps while the top side differs from the block, turning it
			// until they match; with false, taps while they match, so blocks land on the wrong
			// side.
			if (next && (next.GetComponent<game0_blocks>().id == top.GetComponent<game0_catch>().id) != catchThem) Do("click 0 0", "wait 0.1");
			else Player.Frame();
			counts.Add(Script<game0_control>("game").progress.text);
		}
		return counts.ToArray();
	}

	[Fact]
	public void HomeMusicPlaysEachClipOncePerPassThenTheSameOrder() {
		// 55 seconds at home are expected to log exactly six clips: three different ones, then the
		// same three in the same order.
		Run("home", "wait 55");
		var played = Lines("play ");
		Assert.Equal(6, played.Length);
		Assert.Equal(3, played.Take(3).Distinct().Count());
		Assert.Equal(played.Take(3), played.Skip(3));
	}

	[Fact]
	public void TappingAGameAtHomeStoresItAndLoadsItsScene() {
		Run("home", "click 0 -2");
		Assert.Equal(1, PlayerPrefs.GetInt("thePickedGame"));
		Assert.Equal("game1", Scene);
	}

	[Fact]
	public void BackAtHomeShowsTheBackAdThenQuits() {
		// The first Escape shows the back ad and does not quit; only the second Escape quits.
		Run("home", "key Escape");
		Assert.Single(Lines("StartApp back ad shown"));
		Assert.False(Player.quit);
		Do("key Escape");
		Assert.True(Player.quit);
	}

	[Fact]
	public void PlayGamesSignsInAtStartAndAgainBeforeTheLeaderboard() {
		// Offline while home loads makes the sign-in at start fail; clicking the leaderboard
		// button back online then signs in and shows the leaderboards.
		PlayGamesPlatform.Offline = true;
		Run("home");
		PlayGamesPlatform.Offline = false;
		Do("click -4 4");
		Assert.Equal(new[] { "Play Games: sign-in failed", "Play Games: sign-in ok", "Play Games: all leaderboards shown" }, Lines("Play Games"));
		Assert.Equal("LOADING...", GameObject.Find("loading/info").GetComponent<TextMesh>().text);
		Do("key Escape");
		Assert.False(On("loading"));
	}

	[Fact]
	public void PlayGamesFailuresAreRetriedThreeTimesThenShowTheError() {
		Run("home");
		var ldb = Script<LDBandACHI>("ldb");
		PlayGamesPlatform.Offline = true;
		ldb.displayLoading();
		ldb.unlockAchievement("A");
		// One failed attempt plus three retries gives four failure lines before the error text is
		// shown.
		Assert.Equal(4, Lines("Play Games: achievement A failed").Length);
		Assert.Equal("connection error :(", GameObject.Find("loading/info").GetComponent<TextMesh>().text);
		Do("wait 1");
		Assert.False(On("loading"));
		// Home is reloaded while still offline, so calls made without sign-in log only failed
		// sign-ins (1 + 4 in all) and no achievement or score line.
		Run("home");
		ldb = Script<LDBandACHI>("ldb");
		ldb.unlockAchievement("B");
		ldb.postScoreToLeaderBoard(5, "C");
		Assert.Empty(Lines("Play Games: achievement B"));
		Assert.Equal(1 + 4, Lines("Play Games: sign-in failed").Length);
		Assert.Empty(Lines("Play Games: score"));
	}

	[Fact]
	public void ClickHelpersOpenTheirUrlAndSendTheirMessage() {
		Run("home", "click 4 4");
		Assert.Equal(new[] { "OpenURL https://www.facebook.com/SampleGamePage" }, Lines("OpenURL"));
		Run("game0", "click 0 0");
		Assert.False(On("pregame"));
		Assert.True(On("playlayout"));
	}

	[Fact]
	public void SongListStoresTheTappedSongOrGoesHomeOnBack() {
		// A click outside any song leaves the scene and song pick unchanged; the click at (3, 1)
		// stores song 2 and loads bonusPlay.
		Run("game5", "click 0 4");
		Assert.Equal("game5", Scene);
		Assert.False(PlayerPrefs.HasKey("songPick"));
		Do("click 3 1");
		Assert.Equal(2, PlayerPrefs.GetInt("songPick"));
		Assert.Equal("bonusPlay", Scene);
		Run("game5", "key Escape");
		Assert.Equal("home", Scene);
	}

	[Fact]
	public void SongTitleShowsThePickedSongInLinesOfTwentyAtMost() {
		Run("game5", "click 3 1", "wait 0.1");
		Assert.Equal("Tell Me Goodbye ", GameObject.Find("songName").GetComponent<TextMesh>().text);
		var resize = GameObject.Find("songName").GetComponent<resizeTheText>();
		// Words are kept whole and each line is at most 20 characters: "Eyes, Nose, Lips and" is
		// exactly 20.
		Assert.Equal("Eyes, Nose, Lips and\nFantastic Baby", resize.ResolveTextSize("Eyes, Nose, Lips and Fantastic Baby", 20));
	}

	[Fact]
	public void RhythmSetUpPlacesAnOrbPerBeatToReachThePadOnItsBeat() {
		Run("game5", "click -3 -1", "wait 0.1");
		// kp3 is private, so it is read by reflection.
		var beats = (float[])typeof(songBeats).GetField("kp3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Script<songBeats>("game"));
		var orbs = Player.Active().Where(g => g.tag == "theOrb").Select(g => g.transform.position.z).OrderBy(z => z).ToArray();
		Assert.NotEmpty(beats);
		Assert.Equal(beats.Length, orbs.Length);
		// Sorted orb z pairs with beat order: z = 12 × (2 + beat) − 4, so an orb for beat 1 starts
		// at 32 and reaches the pad at z −4 two seconds after its beat time.
		Assert.All(beats.Zip(orbs), p => Assert.Equal(12 * (2 + p.First) - 4, p.Second, 3));
		Assert.Equal("ft3", Script<AudioSource>("game").clip.name);
		Assert.True(On("pregame"));
	}

	[Fact]
	public void RhythmPlayScoresATapOnTheBeatMissesAPassedOrbAndEndsASecondAfterTheSong() {
		// At 1.9 s after start the song is not playing yet; at 2.34 s a touch on the pad scores
		// PERFECT for 4 points at x1.
		Run("game5", "click -3 -1", "wait 0.1", "click 0 0", "wait 1.9");
		var song = Script<AudioSource>("game");
		Assert.False(song.isPlaying);
		Do("wait 0.44", "touch 0 -3");
		Assert.True(song.isPlaying);
		Assert.Equal("PERFECT", Text("_gameUI/quality"));
		Assert.Equal("4\nx1 score", Text("_gameUI/score"));
		// One second later an orb has gone past the pad, which shows MISS.
		Do("wait 1");
		Assert.Equal("MISS", Text("_gameUI/quality"));
		Assert.Matches(@"^0 : [0-9]$", Text("playlayout/time"));
		Until(() => On("_dialogEnd"));
		// The end dialog comes 11 seconds after startSongTime, compared to one decimal place.
		Assert.Equal(Script<playControl>("game").startSongTime + 11, Time.time, 1);
	}

	[Fact]
	public void RhythmPauseHoldsSongAndOrbsAndResumesWhereItWas() {
		Run("game5", "click -3 -1", "wait 0.1", "click 0 0", "wait 3", "key Escape");
		var play = Script<playControl>("game");
		// The orb group's z is noted so the test can check it holds still while paused.
		float start = play.startSongTime, z = Top("oGroup").transform.position.z;
		Assert.True(On("_dialogPause"));
		Assert.False(Script<AudioSource>("game").isPlaying);
		Assert.Single(Lines("AdMob interstitial"));
		Do("wait 2", "press _dialogPause onFacebook");
		Assert.Equal(z, Top("oGroup").transform.position.z);
		Do("press _dialogPause onResume");
		Assert.True(Script<AudioSource>("game").isPlaying);
		// Resume moves startSongTime forward by the 2 s spent paused, so the song keeps its place
		// against the orbs.
		Assert.InRange(play.startSongTime - start, 2, 2.1f);
		Do("key Escape", "press _dialogPause onQuit");
		Assert.Single(Lines("OpenURL https://www.facebook.com/SampleGamePage"));
		Assert.Equal("home", Scene);
	}

	[Fact]
	public void RhythmEndShowsTheNewBestPostsItAndShowsAnAd() {
		// Song 3 ends with one PERFECT tap, so the best score of 4 is stored under bestScore3 and
		// posted to leaderboard 4.
		Run("game5", PlaySong3);
		Do("touch 0 -3");
		Until(() => On("_dialogEnd"));
		Assert.Equal("new best score: 4", Text("_dialogEnd/result"));
		Assert.Equal(4, PlayerPrefs.GetInt("bestScore3"));
		Assert.Single(Lines("Play Games: score 4 to LEADERBOARD_ID_4 ok"));
		Assert.Single(Lines("AdColony video"));
		// At the end only the video ad is shown; the interstitial waits for callToShowByOrder.
		Assert.Empty(Lines("AdMob"));
		Script<AdsManage>("_AMA").callToShowByOrder();
		Assert.Single(Lines("AdMob interstitial"));
		Do("press _dialogEnd onLeaderboard", "press _dialogEnd onQuit");
		Assert.Single(Lines("Play Games: leaderboard LEADERBOARD_ID_4 shown"));
		Assert.Equal("game5", Scene);
	}

	[Fact]
	public void EndDialogKeepsTheBestScorePerSong() {
		Run("game5", "click 3 1", "wait 0.1");
		var end = Script<_DialogEndgame>("_dialogEnd");
		// Calls the end dialog directly with a score for song 2 and returns the text it shows.
		string Result(int score) { end.callTheEndGame(score); return end.theText.text; }
		Assert.Equal("no score :| ", Result(0));
		Assert.Equal("new best score: 9", Result(9));
		Assert.Equal("score: 5\nbest: 9", Result(5));
		// A tie with the best is not a new best; only the first 9 is posted.
		Assert.Equal("score: 9\nbest: 9", Result(9));
		Assert.Single(Lines("Play Games: score"));
		Assert.Equal(9, PlayerPrefs.GetInt("bestScore2"));
		Assert.False(PlayerPrefs.HasKey("bestScore3"));
		end.onRetry();
		Player.Frame();
		// Two loads of bonusPlay: one from picking the song, one from retry.
		Assert.Equal(2, Lines("LoadLevel bonusPlay").Length);
	}

	[Theory]
	[InlineData(0.29f, "4", "PERFECT"), InlineData(-0.29f, "4", "PERFECT")]
	[InlineData(0.31f, "2", "GOOD"), InlineData(0.79f, "2", "GOOD"), InlineData(-0.31f, "2", "GOOD"), InlineData(-0.99f, "2", "GOOD")]
	[InlineData(0.81f, "1", "NOT BAD"), InlineData(-1.01f, "1", "NOT BAD")]
	public void PadTapScoresOnceByDistanceFromThePad(float distance, string points, string quality) {
		Run("game5", "click -3 1", "wait 0.1", "click 0 0");
		var orb = new GameObject("orb");
		// A new orb sits at the pad's z of −4, shifted by distance, and is made the pad's target.
		orb.transform.position = new Vector3(0, 0, -4 + distance);
		GameObject.Find("pGroup/pad").GetComponent<padTap>().theTarget = orb;
		// Two touches in a row must score only once and throw nothing.
		Do("touch 0 -3 0 -3");
		Assert.Equal(quality, Text("_gameUI/quality"));
		Assert.Equal(points + "\nx1 score", Text("_gameUI/score"));
		Assert.Empty(Lines("Exception"));
	}

	[Fact]
	public void ComboMultiplierGrowsWithHitsInARowAndAMissResetsIt() {
		Run("game5", "click -3 1", "wait 0.1");
		var play = Script<playControl>("game");
		// 120 hits of 4 points, noting the multiplier after each hit.
		var multiples = Enumerable.Range(1, 120).Select(_ => { play.gainScore(4); return play.txtScore.text.Split('\n')[1]; }).ToArray();
		// The multiplier steps up on hits 10, 30, 60, 90 and 120.
		Assert.Equal(new[] { "x1", "x2", "x2", "x3", "x3", "x4", "x4", "x5", "x5", "x6" }.Select(m => m + " score"),
			new[] { 9, 10, 29, 30, 59, 60, 89, 90, 119, 120 }.Select(hit => multiples[hit - 1]));
		// 9×4 + 20×8 + 30×12 + 30×16 + 30×20 + 1×24 = 1660.
		Assert.StartsWith("1660\n", play.txtScore.text);
		play.onMiss();
		play.gainScore(1);
		// After the miss the multiplier is back at x1, so 1 point gives 1661, shown as NOT BAD.
		Assert.Equal("1661\nx1 score", play.txtScore.text);
		Assert.Equal("NOT BAD", play.txtQuality.text);
	}

	[Fact]
	public void Game0CatchingEveryBlockOnItsSideWins() {
		Run("game0", "click 0 0", "wait 0.1");
		var counts = PlayGame0(true);
		Assert.True(On("_win"));
		// Every progress text seen is one of "0 / 20" to "19 / 20".
		Assert.Superset(Enumerable.Range(0, 20).Select(n => n + " / 20").ToHashSet(), counts.ToHashSet());
		// Two physics steps in one frame report the same block twice.
		Run("game0", "click 0 0", "wait 0.1");
		var block = Player.Active().Where(g => g.tag == "theBlock").OrderBy(g => g.transform.position.y).First();
		var side = GameObject.Find("twister/side" + block.GetComponent<game0_blocks>().id);
		side.SendMessage("OnTriggerStay2D", block.collider2D);
		side.SendMessage("OnTriggerStay2D", block.collider2D);
		// The same block reported twice moves progress only to 1.
		Assert.Equal("1 / 20", Script<game0_control>("game").progress.text);
	}

	[Fact]
	public void Game0BlockGapsShrinkAsTheyGo() {
		Run("game0");
		var create = Script<game0_create>("game");
		// firstBlockY plus the 20 blocks gives 21 positions, and so 20 gaps.
		var ys = new[] { create.firstBlockY }.Concat(Player.Active().Where(g => g.tag == "theBlock").Select(g => g.transform.position.y).OrderBy(y => y)).ToArray();
		Assert.Equal(21, ys.Length);
		for (int i = 0; i < 20; i++) {
			var (min, max) = i < 3 ? (1.2f, 1.6f) : i < 7 ? (1.0f, 1.4f) : i < 12 ? (1.0f, 1.2f) : i < 15 ? (0.8f, 1.1f) : (0.6f, 1.0f);
			// Dividing a gap by moveSpeed gives seconds between blocks; the allowed range narrows
			// as the index grows, with 1e-3 slack.
			Assert.InRange((ys[i + 1] - ys[i]) / create.moveSpeed, min - 1e-3f, max + 1e-3f);
		}
	}

	[Fact]
	public void Game1FindsDifferencesAgainstTheClock() {
		Run("game1", "click 0 0", "wait 0.6");
		var clock = Script<timer>("game");
		float left = clock.timeLeft;
		Do("click 0 2");
		// A click at (0, 2) takes 2.03 to 2.05 s off the clock.
		Assert.InRange(left - clock.timeLeft, 2.03f, 2.05f);
		Do("key Escape", "wait 1");
		left = clock.timeLeft;
		Do("wait 1");
		// Escape pauses the clock, so a further second leaves it unchanged.
		Assert.Equal(left, clock.timeLeft);
		// After resume the play layout stays hidden for at least 0.1 s and shows by 0.3 s, with
		// the clock running again.
		Do("click -1 0", "wait 0.1");
		Assert.False(On("playlayout"));
		Do("wait 0.2");
		Assert.True(On("playlayout"));
		Assert.True(clock.timeLeft < left);
		var first = Player.roots.First(g => g.name.StartsWith("puzzle") && g.activeSelf);
		Do("click -4 1");
		Assert.True(GameObject.Find(first.name + "/b/item0").GetComponent<SpriteRenderer>().enabled);
		// Escape right after the last click of the puzzle does not pause; the puzzle closes and
		// the clock goes back to about 60.
		Do("click 3 0", "click -2 -1", "key Escape", "wait 0.6");
		Assert.False(On("_pause"));
		Assert.False(first.activeSelf);
		Assert.InRange(clock.timeLeft, 59.8f, 60);
		Do("wait 61");
		Assert.True(On("_lose"));
		// Escape on the lose dialog does not open the pause menu.
		Do("key Escape");
		Assert.False(On("_pause"));
	}

	[Fact]
	public void PauseAndLoseMenusQuitRetryResumeAndOpenTheFanPage() {
		Run("game0", "click 0 0", "key Escape");
		Assert.True(On("_pause"));
		float y = Top("blGroup").transform.position.y;
		Do("wait 1", "click 3 0");
		// While paused, the block group does not move.
		Assert.Equal(y, Top("blGroup").transform.position.y);
		Assert.Single(Lines("OpenURL https://fanpage.example/page"));
		Do("click -1 0", "wait 0.1");
		Assert.False(On("_pause"));
		Assert.True(Top("blGroup").transform.position.y < y);
		// Retry from the pause menu reloads game0.
		Do("key Escape", "click 1 0");
		Assert.Single(Lines("LoadLevel game0"));
		Do("wait 0.1", "click 0 0", "wait 0.1");
		PlayGame0(false);
		Assert.True(On("_lose"));
		Do("click -3 0");
		Assert.Equal("home", Scene);
	}

	[Fact]
	public void WinningGame1PickedAtHomeMarksItCompleteAndUnlocksItsAchievement() {
		Run("home", "click 0 -2", "wait 0.1", "click 0 0", "wait 0.6");
		// Game1 is picked from home, so a win marks gameComplete1 and unlocks achievement 2.
		Do(Solve);
		Do(Solve);
		Assert.True(On("_win"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameComplete1"));
		Assert.Single(Lines("Play Games: achievement ACHIEVEMENT_ID_2 ok"));
		Do("click 0 0");
		Assert.Equal("home", Scene);
	}

	[Fact]
	public void InterstitialIsShownWhereLoadedAndLoadedAnewOnResume() {
		// The second Escape shows the interstitial loaded for the first pause.
		Run("game0", "click 0 0", "key Escape", "key Escape");
		Assert.Single(Lines("AdMob interstitial"));
		// After resume a new interstitial is loaded, so a second pause shows another.
		Do("click -1 0", "key Escape");
		Assert.Equal(2, Lines("AdMob interstitial").Length);
	}

	[Fact]
	public void MakeContentNotesSpacePressesFromTheSongStartAndLogsThemAtItsEnd() {
		Run("makeContent", "wait 1");
		var text = Script<TextMesh>("tool");
		Assert.Equal("1.00", text.text);
		Do("wait 1");
		Assert.Equal("10.00", text.text);
		// Two Space presses 0.98 s apart are logged together after the song ends as one
		// comma-separated line of times with an f suffix.
		Do("key Space", "wait 0.98", "key Space");
		Until(() => !Script<AudioSource>("tool").isPlaying);
		Assert.Equal("0.00", text.text);
		Do("wait 1");
		Assert.Equal(new[] { "0.020f,1.040f," }, Lines("0.0"));
	}

	[Fact]
	public void GetContentLogsTheTableEachBeatEarlier() {
		Run("getcontent");
		var table = Assert.Single(Lines("float[] kp3 = {"));
		// The table is logged as a single C# array line that keeps a comma after its last value.
		Assert.StartsWith("float[] kp3 = {0.40999997f,0.80999994f,", table);
		Assert.EndsWith(",};", table);
	}
}
