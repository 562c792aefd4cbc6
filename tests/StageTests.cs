/*
 * Drives stages of the game through a simulated engine and input layer and checks walking,
 * hologram actions, doors, puzzle pieces, camera, HUD text and effects. Each test loads a stage
 * with Play.Stage or Play.Load and places the player with At. It walks the player with WalkTo by
 * holding the HUD right arrow, and taps the action button with Act. Time moves only through
 * Engine.RunFrame, RunFrames or RunSeconds, so every state is read between those steps. The
 * helpers look the player up afresh on each call, so they still work after a stage reloads. Most
 * tests end by asserting that Debug.errors stayed empty.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Looks the player up by name on every call rather than caching it, so a reload hands back the
	/// new player object.
	/// </summary>
	static CharacterControl Player() { return Levels.Find<CharacterControl>("player_default"); }
	static float X() { return Player().transform.position.x; }

	/// <summary>
	/// Puts the player on the second floor at x, as a level would start it there.
	/// </summary>
	static void At(float x)
	{
		// After the move, three frames run so the caller reads the position the engine has
		// stepped, not just the raw assignment.
		Player().transform.position = new Vector3(x, 31.01f, -3);
		Engine.RunFrames(3);
	}

	/// <summary>
	/// Holds the HUD's right arrow until the player passes x.
	/// </summary>
	static void WalkTo(float x)
	{
		int finger = Input.AddTouch(Levels.ScreenOf(GameObject.Find("DirRight")));
		// The 300-frame cap ends the walk when the player is blocked, as the red door test relies
		// on: walking from 17 toward 19.5, the player stops at 19. The frame after the touch ends
		// lets the release take effect.
		for (int i = 0; i < 300 && X() < x; i++) Engine.RunFrame();
		Input.EndTouch(finger);
		Engine.RunFrame();
	}

	/// <summary>
	/// Picks the arrows or tilt in the pause menu and goes back to the game.
	/// </summary>
	static void Mode(string mode)
	{
		foreach (string name in new[] { "PauseButton", mode, "BackToGame" }) Levels.Tap(GameObject.Find(name));
		// The left arrow is found only in arrow mode, so this checks that the chosen mode took
		// effect.
		Assert.Equal(mode == "Arrow", GameObject.Find("DirLeft") != null);
	}

	static void Act() { Levels.Tap(GameObject.Find("ActionButton")); }

	/// <summary>
	/// Scans every live object and returns the first shot clone, or null when none is left.
	/// </summary>
	static GameObject Shot()
	{
		foreach (GameObject go in Engine.Objects()) {
			if (go.name == "Shoot(Clone)") return go;
		}
		return null;
	}

	/// <summary>
	/// Holds a control for half a second: the player faces the way (90 right, 270 left) and walks
	/// that way; released, it stops.
	/// </summary>
	static void Walks(System.Action hold, System.Action release, int way)
	{
		float x = X();
		hold();
		Engine.RunSeconds(0.5f);
		// The yaw must match 90 or 270 to one decimal place.
		Assert.Equal(way > 0 ? 90 : 270, Player().transform.localEulerAngles.y, 1);
		// Multiplying by way lets one test serve both directions: with way -1, going from 0 to -3
		// gives 3, which is over 2.
		Assert.True((X() - x) * way > 2);
		release();
		// Two frames after release let the stop take hold; from then on x must not change to three
		// decimals over 0.3 s.
		Engine.RunFrames(2);
		x = X();
		Engine.RunSeconds(0.3f);
		Assert.Equal(x, X(), 3);
	}

	[Fact]
	public void WalkingByHudArrowsScreenArrowsKeysAndTilt()
	{
		Play.Stage(2);
		int finger = 0;
		foreach (string arrow in new string[] { "DirLeft", "DirRight" }) {
			// The lambda captures finger, so release ends the same touch id that hold added.
			Walks(() => finger = Input.AddTouch(Levels.ScreenOf(GameObject.Find(arrow))), () => Input.EndTouch(finger), arrow == "DirLeft" ? -1 : 1);
		}
		// Two fingers on nothing and a third on an arrow: the third still walks.
		int[] others = new int[2];
		Walks(() => { others[0] = Input.AddTouch(new Vector2(640, 360)); others[1] = Input.AddTouch(new Vector2(640, 400)); finger = Input.AddTouch(Levels.ScreenOf(GameObject.Find("DirLeft"))); }, () => { Input.EndTouch(others[0]); Input.EndTouch(others[1]); Input.EndTouch(finger); }, -1);

		// Tilt chosen in the pause menu steers back in the same stage; arrows chosen again, it doesn't.
		Mode("Tilt");
		// Positive y tilt walks left and negative walks right.
		Walks(() => Input.acceleration = new Vector3(0, 0.5f, 0), () => Input.acceleration = Vector3.zero, -1);
		// The release leaves a small 0.1 tilt, which must not move the player during the 0.3 s
		// check in Walks.
		Walks(() => Input.acceleration = new Vector3(0, -0.5f, 0), () => Input.acceleration = new Vector3(0, 0.1f, 0), 1);
		Mode("Arrow");
		float x = X();
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Engine.RunSeconds(0.5f);
		Assert.Equal(x, X(), 3);
		Input.acceleration = Vector3.zero;

		// The older screen arrows and the keyboard, in a level that holds them.
		foreach (GameObject go in Engine.Objects()) {
			// GameObject.Find skips inactive objects, so the GUI controls are switched on through
			// the full object list before their arrows are looked up.
			if (go.name == "GUIControls") go.SetActiveRecursively(true);
		}
		foreach (string arrow in new string[] { "GUIDirLeft", "GUIDirRight" }) {
			GUITexture gui = GameObject.Find(arrow).guiTexture;
			Walks(() => finger = Input.AddTouch(Levels.ScreenOf(gui)), () => Input.EndTouch(finger), arrow == "GUIDirLeft" ? -1 : 1);
			// A released screen arrow is left at alpha 0.125.
			Assert.Equal(0.125f, gui.color.a);
			// Held as the second finger, then one finger elsewhere: the index kept is not read.
			int other = Input.AddTouch(new Vector2(640, 360));
			finger = Input.AddTouch(Levels.ScreenOf(gui));
			Engine.RunFrame();
			Input.EndTouch(other);
			Input.EndTouch(finger);
			Engine.RunFrame();
			other = Input.AddTouch(new Vector2(640, 360));
			Engine.RunFrames(2);
			Input.EndTouch(other);
		}
		foreach (KeyCode key in new KeyCode[] { KeyCode.LeftArrow, KeyCode.RightArrow }) {
			Walks(() => Input.SetKey(key, true), () => Input.SetKey(key, false), key == KeyCode.LeftArrow ? -1 : 1);
		}
		// The two-frame lone touch above must also have logged no error.
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HologramsSetButtonColourAndTheActionsPower()
	{
		Play.Stage(2);
		CharacterControl player = Player();
		Action action = Levels.Find<Action>("Action");
		Renderer button = GameObject.Find("ActionButton").renderer;
		// With no hologram picked up, the button plays no sound and sets none of the four action
		// flags.
		Act();
		Engine.RunFrame();
		Assert.Empty(player.soundEmitter.played);
		Assert.False(player.jump || player.dashing || player.reverseGravity || player.shoot);

		// These four arrays run in parallel by i: hologram tag, index of the button texture, tint,
		// and sound clip. For example, i = 2 pairs cubo_azul with buttons[2], tint (0, 0.7, 1,
		// 0.8) and "gravity".
		string[] tags = { "cubo_verde", "cubo_amarelo", "cubo_azul", "cubo_vermelho" };
		int[] index = { 3, 1, 2, 4 };
		Color[] colors = { new Color(0, 1, 0, 0.8f), new Color(1, 1, 0, 0.8f), new Color(0, 0.7f, 1, 0.8f), new Color(1, 0, 0, 0.8f) };
		string[] clips = { "jump", "dash", "gravity", "shoot" };
		for (int i = 0; i < 4; i++) {
			// Holograms sit 6 units apart; for i = 1 the player starts at -16 and walks past
			// -14.2.
			At(-22 + i * 6);
			WalkTo(-20.2f + i * 6);
			Assert.Equal(tags[i], player.activeHologram);
			Assert.Same(action.buttons[index[i]], button.material.mainTexture);
			Assert.Equal(colors[i], GameObject.Find("player_arm").renderer.material.GetColor("_MainColor"));
			Assert.Equal(colors[i], GameObject.Find("arma").renderer.materials[1].color);

			Vector3 from = player.transform.position;
			Act();
			// The sound is read right after the tap, before any frame runs.
			Assert.Equal(clips[i], player.soundEmitter.played[player.soundEmitter.played.Count - 1].name);
			Engine.RunSeconds(0.15f);
			Vector3 moved = player.transform.position - from;
			if (i == 0) Assert.True(moved.y > 2);
			if (i == 1) Assert.True(moved.x > 2.5f);
			// A second tap turns reversed gravity off again.
			if (i == 2) {
				Assert.True(player.reverseGravity && moved.y > 0);
				Act();
				Assert.False(player.reverseGravity);
			}
			if (i == 3) Assert.NotNull(Shot());
			// The 1.5 s wait lets the action play out before the next hologram.
			Engine.RunSeconds(1.5f);
		}

		// A jump-back holds the button.
		Object.Destroy(Shot());
		// Fakes a jump-back that starts now. The button must stay off for the next frame, a tap
		// during it must fire no shot, and it must be back on a second later.
		player.jumpBack = true;
		player.startJumpBack = Time.time;
		Engine.RunFrame();
		Assert.False(action.action);
		Act();
		Engine.RunFrames(2);
		Assert.Null(Shot());
		Engine.RunSeconds(1);
		Assert.True(action.action);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void Stage46CyclesTheHologramsAndStage48StartsBlue()
	{
		GameCore core = Play.Stage(46);
		CharacterControl player = Player();
		Action action = Levels.Find<Action>("Action");
		Assert.True(core.puzzleChangeHologram);
		// Blue is skipped in the cycle. Samples fall at 1.3, 2.1, 2.9 and 3.7 s, 0.8 s apart after
		// the first 0.5 s.
		string[] cycle = { "cubo_verde", "cubo_amarelo", "cubo_vermelho", "cubo_verde" };
		int[] index = { 3, 1, 4, 3 };
		Engine.RunSeconds(0.5f);
		for (int i = 0; i < 4; i++) {
			Engine.RunSeconds(0.8f);
			Assert.Equal(cycle[i], player.activeHologram);
			Assert.Same(action.buttons[index[i]], action.actionButton.renderer.material.mainTexture);
		}
		// Left unfinished, its cycling does not follow into another stage.
		Play.Load("fase_47");
		// Stage 47 is loaded directly, and its hologram must not change over the following second.
		string hologram = Player().activeHologram;
		Engine.RunSeconds(1);
		Assert.Equal(hologram, Player().activeHologram);

		Play.Stage(48);
		player = Player();
		Assert.Equal("cubo_azul", player.activeHologram);
		// Stage 48 starts on blue, so its button shows texture 2 and a tap reverses gravity at
		// once.
		Assert.Same(Levels.Find<Action>("Action").buttons[2], GameObject.Find("ActionButton").renderer.material.mainTexture);
		Act();
		Assert.True(player.reverseGravity);
	}

	[Fact]
	public void AShotOpensTheRedDoorAndFliesOnUntilTheWall()
	{
		Play.Stage(2);
		GameObject red = GameObject.Find("DoorRed");
		At(17);
		WalkTo(19.5f);
		Engine.RunSeconds(0.3f);
		// The closed door holds the player at 19, short of the 19.5 goal.
		Assert.Equal(19, X(), 2);
		Assert.NotNull(red.collider);
		Assert.False(red.animation.IsPlaying("Open"));

		// The walk to -2.2 reaches the same spot as the red hologram step in the hologram test, so
		// the player holds the shot before going back to 16.
		At(-3);
		WalkTo(-2.2f);
		At(16);
		Act();
		Engine.RunSeconds(0.5f);
		// A shot that hits the door removes its collider, starts Open, plays one sound and is
		// itself gone within 0.5 s.
		Assert.Null(red.collider);
		Assert.True(red.animation.IsPlaying("Open"));
		Assert.Single(red.audio.played);
		Assert.Null(Shot());
		Engine.RunSeconds(0.6f);
		// 1.1 s after the shot, the door material's alpha lies between 0.5 and 0.52.
		Assert.InRange(red.GetComponent<DoorRed>().portaMat.renderer.materials[1].color.a, 0.5f, 0.52f);

		// With the doorway open, a second shot flies past x = 30 and is gone within the next 0.7
		// s.
		Act();
		Engine.RunSeconds(2);
		Assert.True(Shot().transform.position.x > 30);
		Engine.RunSeconds(0.7f);
		Assert.Null(Shot());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WhiteDoorOpensAndClosesAndTheEmitterBreaksIntoSparks()
	{
		Play.Stage(2);
		Assert.False(Levels.Find<EmissorEffect>("Emissor").enabled);
		GameObject white = GameObject.Find("DoorWhite");
		At(54);
		WalkTo(57);
		Assert.True(white.GetComponent<DoorWhite>().opened);
		Assert.True(white.animation.IsPlaying("Open"));
		// The close zone shuts it before the player leaves the open zone.
		WalkTo(58.6f);
		Assert.False(white.GetComponent<DoorWhite>().opened);
		Assert.True(white.animation.IsPlaying("Close"));
		WalkTo(61);
		// Opening and closing each add one sound, two in all.
		Assert.Equal(2, white.audio.played.Count);

		At(76);
		Engine.RunSeconds(1);
		// The emitter, disabled at load, is enabled after the player stands near it for a second.
		Assert.True(Levels.Find<EmissorEffect>("Emissor").enabled);
		WalkTo(79.6f);
		Assert.Null(GameObject.Find("Emissor"));
		Assert.Null(GameObject.Find("EmissorLight"));
		Assert.Null(GameObject.Find("Cubinho"));
		// Reaching 79.6 removes the emitter, its light and its cube, and leaves sparks at (80, 31,
		// -3).
		Assert.Equal(new Vector3(80, 31, -3), GameObject.Find("Sparks(Clone)").transform.position);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APieceCollectedStaysHiddenInTheNextRun()
	{
		GameCore core = Play.Stage(23);
		At(87);
		WalkTo(89.6f);
		// Stage 23 maps to puzzle 3, piece 5, matching the numbering checked in the next test.
		Assert.True(core.isCollectedPuzzle(3, 5));
		Assert.Null(GameObject.Find("PuzzlePiece"));
		Assert.Null(GameObject.Find("Plane"));

		// The GameCore is destroyed before the reload, yet the piece and its plane must still be
		// missing in the new run.
		Object.Destroy(core.gameObject);
		Play.Load("fase_23");
		Assert.Null(GameObject.Find("PuzzlePiece"));
		Assert.Null(GameObject.Find("Plane"));
		Assert.NotNull(Levels.Find<Timer>("TIMER"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PiecesNumberNinePerPuzzleAndNoneAbove45()
	{
		// Each row holds stage, puzzle and piece. The expected values follow puzzle = (stage - 1)
		// / 9 + 1 and piece = (stage - 1) % 9 + 1, e.g. 23 gives 22 / 9 + 1 = 3 and 22 % 9 + 1 =
		// 5. Stage 46 expects 0 and 0.
		int[,] cases = { { 1, 1, 1 }, { 9, 1, 9 }, { 10, 2, 1 }, { 23, 3, 5 }, { 36, 4, 9 }, { 45, 5, 9 }, { 46, 0, 0 } };
		Levels.Start();
		for (int i = 0; i < cases.GetLength(0); i++) {
			Play.Load("fase_" + cases[i, 0]);
			PiecePuzzle piece = Levels.Find<PiecePuzzle>("PuzzlePiece");
			Assert.Equal(cases[i, 1], piece.puzzleNumber);
			Assert.Equal(cases[i, 2], piece.pieceNumber);
		}
		// This runs in stage 46, the last one loaded. Picking the piece up hides it, but reloading
		// 46 shows it again.
		At(87);
		WalkTo(89.6f);
		Assert.Null(GameObject.Find("PuzzlePiece"));
		Play.Load("fase_46");
		Assert.NotNull(GameObject.Find("PuzzlePiece"));
	}

	[Fact]
	public void TheCameraFollowsAndZoomsAtTheCameraZones()
	{
		Play.Stage(7);
		Transform cam = Camera.main.transform;
		At(95);
		Engine.RunSeconds(3);
		// After three seconds at 95, the camera rests at (95, 35, -22).
		Assert.Equal(95, cam.position.x, 1);
		Assert.Equal(35, cam.position.y, 1);
		Assert.Equal(-22, cam.position.z, 1);
		WalkTo(100.3f);
		Engine.RunSeconds(3);
		// The zone past 100.3 brings the camera in to z = -13; the one past 110.3 sends it back to
		// -22, centred on the player.
		Assert.Equal(-13, cam.position.z, 1);
		WalkTo(110.3f);
		Engine.RunSeconds(3);
		Assert.Equal(-22, cam.position.z, 1);
		Assert.Equal(X(), cam.position.x, 1);
		Transform spot = GameObject.Find("Spot").transform;
		// A dot product over 0.999 means the spotlight points at the player within about 2.6
		// degrees.
		Assert.True(Vector3.Dot(spot.forward, (Player().transform.position - spot.position).normalized) > 0.999f);

		// Under reversed gravity the player stands on the ceiling and the camera stays below it.
		Play.Stage(48);
		Act();
		Engine.RunSeconds(3);
		// With gravity reversed the player rests at y = 27 and the camera at 23, below it.
		Assert.Equal(27, Player().transform.position.y, 2);
		Assert.Equal(23, Camera.main.transform.position.y, 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TimerStageLabelAndHudPlacementByScreen()
	{
		GameCore core = Play.Stage(7);
		Timer timer = Levels.Find<Timer>("TIMER");
		Engine.RunSeconds(2);
		Assert.Equal("00:02", timer.text.text);
		float[] counters = { 64.9f, 599.9f };
		string[] texts = { "01:05", "10:00" };
		for (int i = 0; i < 2; i++) {
			// The counter plus 0.1 s gives the shown time: 64.9 reaches 65 s, shown as "01:05",
			// and 599.9 reaches 600 s, shown as "10:00".
			timer.counter = counters[i];
			Engine.RunSeconds(0.1f);
			Assert.Equal(texts[i], timer.text.text);
		}
		Assert.Equal("07", Levels.Find<TextMesh>("StageNumber").text);
		Assert.Equal("Stage", Levels.Find<TextMesh>("StageText").text);

		// A 4:3 screen in Portuguese; then a width that no font names exactly.
		core.isPortuguese = true;
		Screen.width = 1024;
		Screen.height = 768;
		Play.Load("fase_12");
		Assert.Equal("12", Levels.Find<TextMesh>("StageNumber").text);
		Assert.Equal("Fase", Levels.Find<TextMesh>("StageText").text);
		// On a 1024 by 768 screen, both the bar and the first HUD sit at x = 2/3.
		Assert.Equal(2 / 3f, GameObject.Find("Bar").transform.position.x, 3);
		Assert.Equal(2 / 3f, GameObject.Find("Huds").GetComponent<RepositionHuds>().huds[0].position.x, 3);
		FontSize font = Levels.Find<FontSize>("Hint");
		// The hint uses font 7 at width 1024 and font 5 at width 900.
		Assert.Same(font.fonts[7], font.guiText.font);
		Screen.width = 900;
		Play.Load("fase_12");
		font = Levels.Find<FontSize>("Hint");
		Assert.Same(font.fonts[5], font.guiText.font);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void EffectsFadeCycleScrollBlinkAndRotate()
	{
		Play.Stage(7);
		GUITexture fadeOut = GameObject.Find("FadeStart").guiTexture, fadeIn = GameObject.Find("FadeIn").guiTexture, glow = GameObject.Find("Glow").guiTexture;
		Renderer mesh = GameObject.Find("FadeMesh").renderer, background = GameObject.Find("Background").renderer;
		GIF gif = Levels.Find<GIF>("Gif");
		Color[] before = { fadeOut.color, fadeIn.color, mesh.material.color };
		float offset = background.material.mainTextureOffset.x;
		Engine.RunFrames(10);
		// After ten frames the fade-out has dropped by 0.2 alpha, the fade-in has risen by 0.2,
		// and the background has scrolled by 0.3.
		Assert.Equal(-0.2f, fadeOut.color.a - before[0].a, 3);
		Assert.Equal(0.2f, fadeIn.color.a - before[1].a, 3);
		Assert.Equal(-0.2f, mesh.material.color.a - before[2].a, 3);
		Assert.Equal(0.3f, background.material.mainTextureOffset.x - offset, 3);
		Engine.RunFrames(50);
		before = new Color[] { fadeOut.color, fadeIn.color, mesh.material.color };
		Engine.RunFrames(5);
		Assert.Equal(before, new Color[] { fadeOut.color, fadeIn.color, mesh.material.color });
		// After 60 frames the fades have stopped at their ends, and five more frames change
		// nothing.
		Assert.True(before[0].a <= 0 && before[1].a >= 1 && before[2].a <= 0);

		// The emitter's cube spins 120 degrees a second about z, the hologram 90 about y.
		Transform cube = GameObject.Find("Hologram0").transform, cubinho = GameObject.Find("Cubinho").transform;
		Vector3 cubeForward = cube.forward, cubinhoUp = cubinho.up;
		Engine.RunFrames(45);
		// 45 frames at 1/60 s is 0.75 s, and 120 degrees a second times 0.75 s gives 90 degrees.
		// The cross product of the old and new up then points along z.
		Assert.True((Vector3.Cross(cubinhoUp, cubinho.up) - Vector3.forward).magnitude < 0.01f);
		Engine.RunFrames(15);
		// After 60 frames in all, one second at 90 degrees a second turns the cube's forward a
		// quarter turn about y.
		Assert.True((Vector3.Cross(cubeForward, cube.forward) - Vector3.up).magnitude < 0.01f);

		// GIF frames every 0.33 s; the glow blinks between 0.2 and 0.3.
		float[] times = { 2.4f, 2.7f, 3, 3.35f };
		// Expected frames follow the 0.33 s steps in a cycle of three: 2.7 s lies past the eighth
		// step, and 8 in a cycle of three gives 2.
		int[] frames = { 1, 2, 0, 1 };
		System.Collections.Generic.HashSet<float> alphas = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < times.Length; i++) {
			while (Time.time < times[i]) Engine.RunFrame();
			Assert.Same(gif.textures[frames[i]], gif.guiTexture.texture);
			alphas.Add(glow.color.a);
			Engine.RunFrame();
			alphas.Add(glow.color.a);
		}
		foreach (float a in alphas) Assert.InRange(a, 0.2f, 0.3f);
		// More than two distinct alphas show that the glow actually changes.
		Assert.True(alphas.Count > 2);

		// A shot spins 800 degrees a second about its own y.
		At(-3);
		WalkTo(-2.2f);
		Act();
		Vector3 right = Shot().transform.right;
		Engine.RunFrame();
		// One 1/60 s frame at 800 degrees a second is about 13.3 degrees, so the old and new right
		// vectors must have a dot product equal to its cosine.
		Assert.Equal((float)System.Math.Cos(800.0 / 60 * System.Math.PI / 180), Vector3.Dot(right, Shot().transform.right), 3);
		Assert.Empty(Debug.errors);
	}
}
