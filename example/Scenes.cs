// The game's scenes, built in code as the editor's inspector sets them up, in build order; the art is blank:
// blank sprites, and blank clips of 10 seconds (the songs under the Resources path ftb/ft0 to ftb/ft5).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Four blank sprites, color0 to color3, made once and shared by every scene, so a color index
	/// given to Sprite must be 0 to 3.
	/// </summary>
	static Sprite[] colors = Enumerable.Range(0, 4).Select(i => new Sprite { name = "color" + i }).ToArray();

	public static void Register() {
		// Clearing first lets Start run again without doubling the list. The order below is the
		// build index, which Application.LoadLevel(int) and loadedLevel go by: home is 0, game0 is
		// 1, game1 is 2, game5 is 3, bonusPlay is 4, makeContent is 5 and getcontent is 6.
		Player.scenes.Clear();
		Player.scenes.AddRange(new (string, System.Action)[] {
			("home", Home), ("game0", Game0), ("game1", Game1), ("game5", Game5), ("bonusPlay", BonusPlay),
			("makeContent", MakeContent), ("getcontent", GetContent) });
		// Resources.LoadAsync finds the six songs under ftb/ft0 to ftb/ft5. A key that is already
		// there is overwritten, and any other path loads null.
		for (int i = 0; i < 6; i++) Resources.assets["ftb/ft" + i] = Clip("ft" + i);
	}

	/// <summary>
	/// Samples over frequency give the length in seconds: 10 gives 441000 mono samples at 44100 Hz,
	/// which is a 10 s clip.
	/// </summary>
	static AudioClip Clip(string name, int seconds = 10) => AudioClip.Create(name, seconds * 44100, 1, 44100, false, false);

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		var g = new GameObject(name);
		// The parent is set before localPosition because setting a parent keeps the world
		// position. The position written next is then taken against the parent, so Obj("a", p, 1)
		// ends one unit from p. With no parent, the object stays in Player.roots, where its
		// constructor put it.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		// This is set last. Player.Active skips an inactive object and everything under it, so
		// they get no Start, Update or clicks until activated.
		g.SetActive(active);
		return g;
	}

	/// <summary>An object that the scene holds but does not run.</summary>
	static GameObject Prefab(GameObject g) {
		// Outside Player.roots, the object is never reached by Player.Active: it gets no Start,
		// Update, triggers or clicks, and GameObject.Find misses it. This works only for a root
		// object, since a child was never in roots.
		Player.roots.Remove(g);
		return g;
	}

	static T Box<T>(GameObject g, float w, float h, float d = 1, bool trigger = false) where T : Collider, new() {
		var box = g.AddComponent<T>();
		box.size = new Vector3(w, h, d);
		// Triggers fire only for a pair in which at least one box is a trigger and both boxes are
		// 2D or both are 3D.
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z = -2) {
		// At z -2, a button is nearer than the start panel at -1 and the sprites at 0, so
		// OverlapPoint picks it where boxes share a point. It takes clicks within 0.75 of its
		// centre in x and 0.5 in y.
		var g = Obj(name, parent, x, y, z);
		Box<BoxCollider2D>(g, 1.5f, 1);
		return g;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, float z = 0, int color = 0) {
		var g = Obj(name, parent, x, y, z);
		g.AddComponent<SpriteRenderer>().sprite = colors[color];
		return g;
	}

	static Text Text(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

	static void Send(GameObject g, GameObject to, string message) {
		// Each call adds another clickSendMsg, so the leaderboard button in Home carries two, one
		// per message.
		var click = g.AddComponent<clickSendMsg>();
		click.objToSend = to;
		click.strToSend = message;
	}

	static LDBandACHI Leaderboards(GameObject overlay = null) {
		var ldb = Obj("ldb").AddComponent<LDBandACHI>();
		ldb.showLoading = overlay;
		// Without an overlay, showLoading stays null and info is never set.
		if (overlay) ldb.info = Obj("info", overlay).AddComponent<TextMesh>();
		return ldb;
	}

	static GameObject StartPanel(GameObject game, bool active) {
		var pregame = Obj("pregame", null, 0, 0, -1, active);
		// This box covers 20 by 12 in front of the play objects at z 0, so it takes a click
		// anywhere over them until it is deactivated.
		Box<BoxCollider2D>(pregame, 20, 12);
		Send(pregame, game, "onFighting");
		return pregame;
	}

	static void Home() {
		var intro = Obj("intro");
		var music = intro.AddComponent<homeintro>();
		music.rdma = intro.AddComponent<randomizeArray>();
		music.songs = new[] { Clip("home0"), Clip("home1"), Clip("home2") };
		var ldb = Leaderboards(Obj("loading", active: false));
		Obj("back").AddComponent<StartAppBackPlugin>();
		Button("link", null, 4, 4).AddComponent<clickGoToUrl>().target = "https://www.facebook.com/SampleGamePage";
		var board = Button("leaderboard", null, -4, 4);
		Send(board, ldb.gameObject, "displayLoading");
		Send(board, ldb.gameObject, "showTheLeaderBoard");
		var games = Obj("games");
		var pick = games.AddComponent<gamePick>();
		// Start has not run yet, so the loop reads gamePick.games as its initializer sets it. For
		// {0, 1, 5} this makes buttons g0, g1 and g5 at x -3, 0 and 3: the paths gamePick.Start
		// looks up under games.
		for (int i = 0; i < pick.games.Length; i++) Button("g" + pick.games[i], games, 3 * i - 3, -2);
	}

	/// <summary>The start panel, play layout, menus and interstitial that game0 and game1 share; gives the play layout's text.</summary>
	static Text Menus(GameObject game, dynamic control) {
		// control is dynamic so that both game0_control and game1_control can be filled. Each must
		// have pregame, playlayout, _pause, _lose, _win and _AMI, or the runtime binder throws.
		control.pregame = StartPanel(game, true);
		control.playlayout = Obj("playlayout");
		var pause = control._pause = Obj("_pause", active: false);
		var menu = pause.AddComponent<paused>();
		menu.quit = Button("quit", pause, -3, 0).collider2D;
		menu.resume = Button("resume", pause, -1, 0).collider2D;
		menu.retry = Button("retry", pause, 1, 0).collider2D;
		menu.face = Button("face", pause, 3, 0).collider2D;
		menu.gControl = game;
		var lost = control._lose = Obj("_lose", active: false);
		var again = lost.AddComponent<lose>();
		again.quit = Button("quit", lost, -3, 0).collider2D;
		again.retry = Button("retry", lost, 0, 0).collider2D;
		again.face = Button("face", lost, 3, 0).collider2D;
		var win = control._win = Obj("_win", active: false);
		win.AddComponent<winner>().leaderAchi = Leaderboards();
		Send(Button("continue", win, 0, 0), win, "onContinue");
		control._AMI = Obj("_AMI");
		control._AMI.AddComponent<adMobInter>();
		// The play layout's text becomes game0's progress and game1's timer text.
		return Text("text", control.playlayout);
	}

	static void Game0() {
		var game = Obj("game");
		var create = game.AddComponent<game0_create>();
		var control = game.AddComponent<game0_control>();
		control.progress = Menus(game, control);
		create.pregame = control.pregame;
		// The block is kept out of play as a prefab and handed to game0_create as blPrefabs; its
		// 2D box is solid.
		var block = Prefab(Obj("block"));
		block.tag = "theBlock";
		block.AddComponent<SpriteRenderer>();
		Box<BoxCollider2D>(block, 0.5f, 0.5f);
		block.AddComponent<game0_blocks>().imgs = colors;
		create.blPrefabs = block;
		create.blGroup = control.blGroup = Obj("blGroup");
		// Side i is on top after i quarter turns clockwise.
		control.twister = Obj("twister", null, 0, create.twisterY);
		// at[i] is side i's local place and color: side0 is at (0, 1), side1 at (-1, 0), side2 at
		// (0, -1) and side3 at (1, 0).
		float[][] at = { new[] { 0f, 1f }, new[] { -1f, 0f }, new[] { 0f, -1f }, new[] { 1f, 0f } };
		for (int i = 0; i < 4; i++) {
			var side = Sprite("side" + i, control.twister, at[i][0], at[i][1], 0, i);
			// Only the sides have trigger boxes, so a side overlapping a block's solid box makes
			// both get OnTriggerStay2D.
			Box<BoxCollider2D>(side, 0.5f, 0.5f, 1, true);
			side.AddComponent<AudioSource>().clip = Clip("catch", 1);
			var katch = side.AddComponent<game0_catch>();
			katch.gControl = control;
			katch.id = i;
		}
	}

	static void Game1() {
		var game = Obj("game");
		var control = game.AddComponent<game1_control>();
		var clock = game.AddComponent<timer>();
		control.rdma = game.AddComponent<randomizeArray>();
		game.AddComponent<AudioSource>().clip = Clip("solved", 1);
		clock.txtTime = Menus(game, control);
		control.small = new GameObject[2];
		for (int n = 0; n < control.small.Length; n++) {
			var puzzle = control.small[n] = Obj("puzzle" + n, active: false);
			puzzle.AddComponent<game1_small>().gControl = control;
			// Panels a and b, at x -3 and 3, hold the same three items at local (-1, 1), (0, 0)
			// and (1, -1) in colors 0 to 2.
			foreach (var (name, x) in new[] { ("a", -3f), ("b", 3f) }) {
				var panel = Obj(name, puzzle, x, 0);
				for (int i = 0; i < 3; i++) {
					var item = Sprite("item" + i, panel, i - 1, 1 - i, 0, i);
					Box<BoxCollider2D>(item, 0.8f, 0.8f);
					item.AddComponent<AudioSource>().clip = Clip("found", 1);
					var found = item.AddComponent<game1_item>();
					found.small = puzzle;
					found.prt = panel;
				}
			}
			// At z 1 the wrong box lies behind the items, so a click on an item hits the item, and
			// a click elsewhere inside 14 by 6 hits this box.
			var wrong = Obj("wrong", puzzle, 0, 0, 1);
			Box<BoxCollider2D>(wrong, 14, 6);
			wrong.AddComponent<AudioSource>().clip = Clip("wrong", 1);
			wrong.AddComponent<game1_wrong>().gControl = control;
		}
	}

	static void Game5() {
		var songs = Obj("songs");
		// x is i % 3 * 3 - 3, and y is 1 for i0 to i2 and -1 for the rest, so i4 lands at (0, -1).
		for (int i = 0; i < 6; i++) Button("i" + i, songs, i % 3 * 3 - 3, i < 3 ? 1 : -1);
		Obj("menu").AddComponent<bonusHome>();
	}

	static void BonusPlay() {
		var game = Obj("game");
		var preload = game.AddComponent<gamePreload>();
		var play = game.AddComponent<playControl>();
		game.AddComponent<songBeats>();
		game.AddComponent<AudioSource>();
		// Unlike game0 and game1, the start panel here begins inactive.
		preload.pregame = play.pregame = StartPanel(game, false);
		preload.oGroup = play.oGroup = Obj("oGroup");
		preload.timeToReachOrb = 2;
		preload.firstOrbPosi = 20;
		preload.orbs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The orbs get 3D boxes, so they can pair only with the 3D zone, not the 2D pad.
			var orb = preload.orbs[i] = Prefab(Sprite("orb", null, i - 1, 0, 0, i));
			orb.tag = "theOrb";
			Box<BoxCollider>(orb, 1, 1);
		}
		play.playlayout = Obj("playlayout");
		play.txtDura = Text("time", play.playlayout);
		play._gameUI = Obj("_gameUI");
		play.txtScore = Text("score", play._gameUI);
		play.txtQuality = Text("quality", play._gameUI);
		play._dialogPause = Obj("_dialogPause");
		play._dialogPause.AddComponent<_DialogPause>().gControl = game;
		play._dialogEnd = Obj("_dialogEnd");
		var end = play._dialogEnd.AddComponent<_DialogEndgame>();
		end.theText = Text("result", play._dialogEnd);
		end.leaderAndAchi = Leaderboards();
		play._AMA = Obj("_AMA").AddComponent<AdsManage>();
		play.pGroup = Obj("pGroup");
		var pad = Sprite("pad", play.pGroup, 0, -3, preload.padZ);
		Box<BoxCollider2D>(pad, 4, 2);
		var tap = pad.AddComponent<padTap>();
		tap.gControl = play;
		tap.pare = play.pGroup;
		tap.tapEff = Obj("tapEff", pad, active: false);
		var zone = Obj("zone", play.pGroup, 0, 0, preload.padZ);
		// With depths 2 and 1, an orb overlaps the zone in z only while it lies within 1.5 of
		// padZ.
		Box<BoxCollider>(zone, 10, 10, 2, true);
		var detect = zone.AddComponent<padDetect>();
		detect.pControl = tap;
		detect.gControl = play;
		var title = Obj("songName");
		title.AddComponent<resizeTheText>();
		title.AddComponent<TextMesh>();
		title.AddComponent<setSongName>();
	}

	static void MakeContent() {
		var tool = Obj("tool");
		tool.AddComponent<AudioSource>().clip = Clip("song");
		tool.AddComponent<makeContent>().txt = tool.AddComponent<TextMesh>();
	}

	static void GetContent() => Obj("tool").AddComponent<getcontent>();
}
