/*
 * Plays stages through their HUD: scoring at the exit, stars and records, level-complete buttons,
 * the newer and older pause menus, restarts and skips, and the controls editor. Finish sets the
 * stage timer one below the wanted score, walks to the door and waits 2.1 s for the level-complete
 * screen. Tap here finds any object by name, unlike MenuTests' GUITexture-only Tap. Several tests
 * destroy the GameCore and make a new one to check that settings and records were saved.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A stage through its HUD: finishing, pause, restart and skip, controls editor.
/// </summary>
public class StageHudTests
{
	[Fact]
	public void FinishingShowsTheRunTimeTwoStarsAndABlinkingRecordThenGoesOn()
	{
		GameCore core = Play.Stage(3);
		Engine.RunSeconds(33);
		DoorFinal door = Play.WalkToExit();
		Engine.RunSeconds(2.1f);
		GUITexture record = Levels.Find<MenuLevelComplete>("LevelCompleteMenu").newRecord;
		// 33 s plus the walk comes to 34 or 35, depending on where the frames fall.
		Assert.InRange(door.score, 34, 35);
		// Under a minute, the run time reads 00: followed by the seconds.
		Assert.Equal("00:" + door.score, Levels.Find<TextMesh>("RunTime").text);
		Assert.Equal(2, core.estrelas_fases[3]);
		// The record label blinks, so every half second flips it from its previous state.
		bool shown = record.renderer.enabled;
		for (int i = 0; i < 3; i++) {
			Engine.RunSeconds(0.5f);
			Assert.Equal(shown = !shown, record.renderer.enabled);
		}
		// All also counts inactive objects; a 34 s run earns two stars.
		Assert.Equal(2, All("Star(Clone)").Length);
		Tap("Next");
		Assert.Equal("fase_4", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void StarLimitsRecordsAndUnlocks()
	{
		GameCore core = Levels.Start();
		// Score, stars on the screen, best time kept, new record shown.
		int[,] runs = { { 60, 1, 60, 1 }, { 59, 2, 59, 1 }, { 30, 2, 30, 1 }, { 29, 3, 29, 1 }, { 29, 3, 29, 1 }, { 31, 2, 29, 0 } };
		for (int r = 0; r < runs.GetLength(0); r++) {
			Finish(5, runs[r, 0]);
			MenuLevelComplete menu = Levels.Find<MenuLevelComplete>("LevelCompleteMenu");
			Assert.Equal(runs[r, 1], menu.stars);
			Assert.Equal(runs[r, 2], core.tempo_fases[5]);
			Assert.Equal(runs[r, 3] == 1, Shown(menu.newRecord));
		}
		// The better stars stay, and oldStageTime holds the kept best of 29.
		Assert.Equal(3, core.estrelas_fases[5]);
		Assert.Equal(29, core.oldStageTime);

		// Finishing 14 unlocks 15, but without the full version 15 does not unlock 16.
		Finish(14, 10);
		Assert.True(core.fases[15]);
		Finish(15, 10);
		Assert.False(core.fases[16]);
		// Next after stage 15 offers the full version in the main menu; paid, it unlocks on.
		Tap("Next");
		Engine.RunFrames(2);
		Assert.Equal("main_menu", Application.loadedLevelName);
		// With AnswerPaid, the Unlock tap buys the full version, and finishing 15 again then
		// unlocks 16.
		Store.AnswerPaid();
		Tap("Unlock");
		Assert.True(core.unlockedAll);
		Finish(15, 10);
		Assert.True(core.fases[16]);
		Finish(44, 10);
		Assert.True(core.fases[45]);
		// 45 is the last stage that unlocks another, so 46 stays locked.
		Finish(45, 10);
		Assert.False(core.fases[46]);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LevelCompleteButtonsAndTheirSpecialStages()
	{
		GameCore core = Levels.Start();
		// The older GUITexture buttons (return, retry, next), then HUDIngame's 3D ones.
		string[] rows = { "2 MenuReturn main_menu", "30 MenuReturn fase_31", "2 MenuRetry fase_2", "10 MenuNext quadrinhos10", "30 MenuNext fase_31",
			"2 MenuNext fase_3", "10 Next comics_10", "30 Next comics_30", "45 Next comics_45", "7 RestartButtonComplete fase_7",
			"7 GoToMenuComplete main_menu", "10 Next fase_11", "30 Next fase_31" };
		for (int r = 0; r < rows.Length; r++) {
			string[] row = rows[r].Split(' ');
			// Rows 0 to 10 run with comics 1 and 2 unseen, and rows 11 and 12 with them seen.
			core.comicsViewed[1] = core.comicsViewed[2] = r > 10;
			Finish(int.Parse(row[0]), 10);
			GameObject button = GameObject.Find(row[1]);
			// Older buttons are tapped as GUITextures, and 3D ones by their object.
			if (button.guiTexture) Levels.Tap(button.guiTexture);
			else Levels.Tap(button);
			Assert.Equal(row[2], Application.loadedLevelName);
		}
		// Above 45 there is no next stage.
		Finish(46, 10);
		GameObject next = GameObject.Find("Next");
		// After 46, Next and its label are hidden and Next has no collider, so a tap leaves the
		// stage loaded.
		Assert.False(next.renderer.enabled || next.collider.enabled || GameObject.Find("NextLabel").renderer.enabled);
		Levels.Tap(next);
		Engine.RunFrame();
		Assert.Equal("fase_46", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PauseTogglesSaveAndGoingToMenuLeavesItUsable()
	{
		GameCore core = Play.Stage(2);
		HUDIngame hud = Levels.Find<HUDIngame>("HUDIngame");
		// On LAN reachability the pause menu shows the ad.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("PauseButton");
		Assert.True(core.paused && AdMobUnityPlugin.showing && GameObject.Find("PauseMenu") && !GameObject.Find("ButtonsAndTimer"));
		Assert.Equal(0, Time.timeScale);
		foreach (string name in new[] { "Sound", "Music", "Tilt" }) Tap(name);
		Assert.False(core.sound || core.music || core.isArrow || core.audio.isPlaying);
		// Off toggles dim to 0.5. With tilt chosen, tilt reads 1 and arrow 0.1.
		Assert.Equal(new[] { 0.5f, 0.5f, 1f, 0.1f }, Alphas(hud));
		Tap("BackToGame");
		Assert.False(core.paused || AdMobUnityPlugin.showing || GameObject.Find("PauseMenu"));
		Assert.Equal(1, Time.timeScale);

		// A new GameCore loads what back to game saved, and the stage shows it.
		Object.Destroy(core.gameObject);
		Engine.RunFrame();
		core = Levels.Core();
		Play.Load("fase_2");
		hud = Levels.Find<HUDIngame>("HUDIngame");
		// The saved tilt choice hides the left arrow when the stage loads.
		Assert.False(core.sound || core.music || core.isArrow || hud.dirLeft.active);
		Assert.Equal(new[] { 0.5f, 0.5f, 1f, 0.1f }, Alphas(hud));

		Tap("PauseButton");
		Tap("GoToMenu");
		Engine.RunFrames(2);
		Assert.Equal("main_menu", Application.loadedLevelName);
		// Going to the menu unpauses and restores time scale 1. After 1.1 s the menu takes taps
		// again.
		Assert.False(core.paused);
		Assert.Equal(1, Time.timeScale);
		Engine.RunSeconds(1.1f);
		Levels.Tap(Levels.Find<GUITexture>("StartGame"));
		Assert.True(GameObject.Find("Story"));
	}

	[Fact]
	public void PauseByEscapeAndWithoutNetworkShowsNoAdAndTogglesBack()
	{
		GameCore core = Play.Stage(2);
		HUDIngame hud = Levels.Find<HUDIngame>("HUDIngame");
		Tap("PauseButton");
		Assert.True(core.paused);
		// No ad shows here, unlike the LAN case above.
		Assert.False(AdMobUnityPlugin.showing);
		// Sound and Music tapped twice each end up on, and Arrow after Tilt brings the arrows
		// back.
		foreach (string name in new[] { "Sound", "Music", "Sound", "Music", "Tilt", "Arrow" }) Tap(name);
		Assert.True(core.sound && core.music && core.isArrow && core.audio.isPlaying);
		Assert.Equal(new[] { 1f, 1f, 0.1f, 1f }, Alphas(hud));
		Escape();
		Assert.False(core.paused || GameObject.Find("PauseMenu"));
		// On carrier data, pausing shows no ad either.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Escape();
		Assert.True(core.paused && GameObject.Find("PauseMenu"));
		Assert.False(AdMobUnityPlugin.showing);
		Assert.Equal(0, Time.timeScale);
		Escape();
		Assert.False(core.paused);
		Assert.Equal(1, Time.timeScale);
		// Escape does nothing once the level-complete screen shows.
		Play.WalkToExit();
		Engine.RunSeconds(2.1f);
		Escape();
		Assert.False(core.paused);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// At 320x240 the panel slides between x 0.1 and -0.2, and at 1280x720 between 0.25 and 0.
	/// </summary>
	[Theory]
	[InlineData(320, 240, -0.2f, 0.1f)]
	[InlineData(1280, 720, 0, 0.25f)]
	public void OlderPausePanelSlidesOpenAndClosed(int width, int height, float open, float closed)
	{
		GameCore core = Play.Stage(2);
		// A stage with the older panel has no HUDIngame; 320x240 shifts its slide range.
		GameObject.Find("HUD").SetActiveRecursively(false);
		Screen.width = width;
		Screen.height = height;
		GUITexture button = Levels.Gui("GUIPause", null, 0.9f, 0.9f, 0.1f, 0.1f);
		Transform panel = Levels.Obj("GUIPanel", null, closed, 0.5f, 0).transform;
		GUIInGame slide = panel.gameObject.AddComponent<GUIInGame>();
		slide.arrow = Levels.Gui("GUIArrow", panel, 0.1f, 0.2f, 0.1f, 0.1f);
		slide.back = Levels.Gui("GUIBack", panel, 0.9f, 0, 0.1f, 0.1f);
		// Both languages share the same two blank images.
		slide.imgsPT = slide.imgsEN = Levels.Arts(2);
		CloseMenuInGame close = panel.gameObject.AddComponent<CloseMenuInGame>();
		close.back = slide.back;
		close.tilt = All("TiltControl")[0];
		close.dirLeft = All("GUIDirLeft")[0];
		close.dirRight = All("GUIDirRight")[0];
		GUIPause pause = button.gameObject.AddComponent<GUIPause>();
		pause.menu = panel.gameObject;
		pause.scriptMenu = slide;
		pause.buttons = close.buttons = new[] { button.gameObject };
		// The panel starts inactive; GUIPause opens it.
		panel.gameObject.SetActiveRecursively(false);
		Engine.RunFrame();

		// Three rounds open the panel by Escape, then by taps, and close it by back, by a tap
		// outside at (10, 100) and by Escape.
		for (int i = 0; i < 3; i++) {
			if (i == 0) Escape();
			else Levels.Tap(button);
			Assert.True(core.paused && panel.gameObject.active && slide.openMenu);
			Assert.False(button.gameObject.active);
			Assert.Equal(0, Time.timeScale);
			// 12 frames finish the opening slide, after which openMenu is off; 8 frames finish the
			// closing one.
			Engine.RunFrames(12);
			Assert.Equal(open, panel.position.x);
			Assert.False(slide.openMenu);
			if (i == 0) Levels.Tap(close.back);
			else if (i == 1) Levels.Tap(new Vector2(10, 100));
			else Escape();
			Engine.RunFrames(8);
			Assert.False(core.paused || panel.gameObject.active);
			Assert.Equal(closed, panel.position.x);
			// Closing restores the pause button and both arrow controls and leaves tilt off.
			Assert.True(button.gameObject.active && close.dirLeft.active && close.dirRight.active);
			Assert.False(close.tilt.active);
			Assert.Equal(1, Time.timeScale);
		}
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ThirdRestartOffersSkipWhichSavesAndMovesOn()
	{
		GameCore core = Play.Stage(4);
		// Each restart reloads fase_4 and raises the count; only the third shows the skip.
		for (int i = 1; i <= 3; i++) {
			Tap("RestartButton");
			Engine.RunFrame();
			Assert.Equal("fase_4", Application.loadedLevelName);
			Assert.Equal(i, core.restarted);
			Assert.Equal(i == 3, GameObject.Find("SkipLevel") != null);
		}
		Tap("SkipLevel");
		Engine.RunFrame();
		Assert.Equal("fase_5", Application.loadedLevelName);
		Assert.Equal(0, core.restarted);
		// Skip stores stage 5 as unlocked under fase5 = 1 and clears the restart count.
		Assert.Equal(1, PlayerPrefs.GetInt("fase5"));
		// Past 03:00 with no restarts, the skip shows while the next stage is locked, not after.
		for (int stage = 4; stage <= 5; stage++) {
			Play.Load("fase_" + stage);
			// 181 s is past three minutes. Stage 4's next stage is now unlocked, stage 5's is not.
			Engine.RunSeconds(181);
			Assert.Equal(stage == 5, GameObject.Find("SkipLevel") != null);
		}
	}

	[Fact]
	public void SkipSpecialStagesTheDoorAndGUIRestart()
	{
		GameCore core = Levels.Start();
		// Pairs of stage and the level loaded after skipping it. Comics come before 11, 31 and 46,
		// and skipping 15 opens the full-version offer in the menu.
		string[] expected = { "10", "comics_10", "15", "main_menu", "30", "comics_30", "45", "comics_45" };
		for (int r = 0; r < expected.Length; r += 2) {
			Restarts(int.Parse(expected[r]));
			Tap("SkipLevel");
			Engine.RunFrames(2);
			Assert.Equal(expected[r + 1], Application.loadedLevelName);
			if (r == 2) Assert.True(GameObject.Find("UnlockAll"));
		}
		// Skipping 15 did not unlock 16.
		Assert.False(core.fases[16]);
		// With comics 1 and 2 seen, skipping 10 and 30 goes straight to the next stage and stores
		// it as unlocked.
		core.comicsViewed[1] = core.comicsViewed[2] = true;
		for (int stage = 10; stage <= 30; stage += 20) {
			Restarts(stage);
			Tap("SkipLevel");
			Assert.Equal("fase_" + (stage + 1), Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("fase" + (stage + 1)));
		}
		// Stage 46 offers no skip, even after three restarts.
		Restarts(46);
		Assert.Null(GameObject.Find("SkipLevel"));
		// The exit door clears the count and hides the skip button.
		Restarts(6);
		Play.WalkToExit();
		Assert.Equal(0, core.restarted);
		Assert.False(Levels.Find<HUDIngame>("HUDIngame").skipButton.renderer.enabled);
		// The older restart button reloads without counting.
		Levels.Gui("GUIRestart", null, 0.5f, 0.9f, 0.1f, 0.1f).gameObject.AddComponent<GUIRestart>();
		Engine.RunFrame();
		Levels.Tap(Levels.Find<GUITexture>("GUIRestart"));
		Engine.RunFrame();
		// The reload replaced the stage's objects, so the added button is gone.
		Assert.Null(GameObject.Find("GUIRestart"));
		Assert.Equal("fase_6", Application.loadedLevelName);
		Assert.Equal(0, core.restarted);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ControlsEditorMovesGrowsAndSavesTheLayoutForTheNextStage()
	{
		GameCore core = Play.Stage(2);
		Tap("PauseButton");
		Tap("CustomizeControls");
		Assert.True(GameObject.Find("CustomizeMenu") && !GameObject.Find("PauseMenu"));
		GameObject left = GameObject.Find("DirLeftCustom");
		Vector2 at = Levels.ScreenOf(left);
		int finger = Input.AddTouch(at);
		// After each frame the finger moves 10 in x and 20 in y per step. After eleven frames it
		// sits 110 and 220 from the start, where the control has to end up.
		for (int i = 0; i <= 10; i++, Input.MoveTouch(finger, new Vector2(at.x + i * 10, at.y + i * 20))) Engine.RunFrame();
		Input.EndTouch(finger);
		Engine.RunFrame();
		Vector3 moved = left.transform.localPosition;
		Assert.True(((Vector3)Levels.ScreenOf(left) - new Vector3(at.x + 110, at.y + 220, 0)).magnitude < 0.01f);
		// Two Plus taps size the arrows to 0.65, and the right arrow follows the left.
		Tap("Plus");
		Tap("Plus");
		Assert.Equal(0.65f, GameObject.Find("DirRightCustom").transform.localScale.x, 4);
		Tap("Back");
		// Back stores the edited position and size in the core and returns to the pause menu.
		Assert.Equal(moved, core.savedJoysticks[0]);
		Assert.Equal(0.65f, core.arrowsSize, 4);
		Assert.True(GameObject.Find("PauseMenu"));
		Tap("BackToGame");
		Assert.Equal(moved, GameObject.Find("DirLeft").transform.localPosition);

		Object.Destroy(core.gameObject);
		Engine.RunFrame();
		core = Levels.Core();
		Play.Load("fase_3");
		Assert.Equal(moved, GameObject.Find("DirLeft").transform.localPosition);
		// The stored size reaches the next stage too, read on the HUD arrow's z scale.
		Assert.Equal(0.65f, GameObject.Find("DirRight").transform.localScale.z, 4);
	}

	[Fact]
	public void ControlsEditorFloorResetsByScreenRatioAndEscapeSaves()
	{
		GameCore core = Play.Stage(2);
		// Expected values for the first screen and for 1024x768: the three saved joystick x
		// positions, then arrow size and action size.
		float[][] defaults = { new[] { -14, -6.4f, 13.6f, 0.6f, 1 }, new[] { -11, -6.4f, 10.6f, 0.42f, 0.7f } };
		for (int d = 0; d < 2; d++) {
			Tap("PauseButton");
			Tap("CustomizeControls");
			Tap("ActionCustom");
			// Forty Minus taps bottom the action button out at 0.2, and the arrows keep the core's
			// size.
			for (int i = 0; i < 40; i++) Tap("Minus");
			Assert.Equal(0.2f, GameObject.Find("ActionCustom").transform.localScale.x);
			Assert.Equal(core.arrowsSize, GameObject.Find("DirRightCustom").transform.localScale.x);
			Tap("DirRightCustom");
			for (int i = 0; i < 20; i++) Tap("Minus");
			Assert.Equal(0.2f, GameObject.Find("DirLeftCustom").transform.localScale.x);
			Tap("Reset");
			// After Reset, Minus is hidden and Plus takes no taps.
			Assert.False(GameObject.Find("Minus").renderer.enabled || GameObject.Find("Plus").collider.enabled);
			// Escape leaves the editor for the pause menu and stores the reset layout.
			Escape();
			Assert.True(GameObject.Find("PauseMenu"));
			Assert.Equal(defaults[d], new[] { core.savedJoysticks[0].x, core.savedJoysticks[1].x, core.savedJoysticks[2].x, core.arrowsSize, core.actionSize });
			// The second pass runs at 1024x768, whose defaults are smaller.
			Screen.width = 1024;
			Screen.height = 768;
			Play.Load("fase_2");
		}
		// At 1024x768 the skip button's x scale is 2.
		Assert.Equal(2, Levels.Find<HUDIngame>("HUDIngame").skipButton.transform.localScale.x);
		Assert.Empty(Debug.errors);
	}

	static void Finish(int stage, int score)
	{
		Play.Load("fase_" + stage);
		// Starting the timer one below the wanted score lets the walk to the door bring it to that
		// score.
		Levels.Find<Timer>("TIMER").counter = score - 1;
		Assert.Equal(score, Play.WalkToExit().score);
		Engine.RunSeconds(2.1f);
	}

	/// <summary>
	/// Whether the blinking label shows at some time in the next second.
	/// </summary>
	static bool Shown(GUITexture label)
	{
		bool shown = false;
		// Samples the label three times, half a second apart, so a 0.5 s blink is caught.
		for (int i = 0; i < 3; i++, Engine.RunSeconds(0.5f)) shown |= label.renderer.enabled;
		return shown;
	}

	static void Tap(string name) { Levels.Tap(GameObject.Find(name)); }

	/// <summary>
	/// Escape is held for one frame and released in the next.
	/// </summary>
	static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.RunFrame();
		Input.SetKey(KeyCode.Escape, false);
		Engine.RunFrame();
	}

	/// <summary>
	/// Sound, music, tilt and arrow opacities in the pause menu.
	/// </summary>
	static float[] Alphas(HUDIngame hud)
	{
		return System.Array.ConvertAll(new[] { hud.sound, hud.music, hud.tilt, hud.arrow }, go => go.renderer.material.color.a);
	}

	/// <summary>
	/// Loads the stage and restarts it three times.
	/// </summary>
	static void Restarts(int stage)
	{
		// Each restart reloads the stage and needs a frame to take effect.
		Play.Load("fase_" + stage);
		for (int i = 0; i < 3; i++) {
			Tap("RestartButton");
			Engine.RunFrame();
		}
	}

	/// <summary>
	/// Objects by name, inactive ones too.
	/// </summary>
	static GameObject[] All(string name) { return System.Array.FindAll(Engine.Objects(), go => go.name == name); }
}
