/*
 * Drives the main menu through the Levels and Engine helpers: taps on GUITextures and 3D objects,
 * key presses spread over two frames, and runs of frames or seconds that let panels finish moving.
 * Most tests start a new game with Levels.Start and load main_menu, then assert on component
 * fields, loaded level names, opened URLs and Debug.errors. Menu waits 70 frames so the menu takes
 * taps. StagePanel builds on Menu: it saves a stage 2 record and opens the stage panel.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, played by touches on its buttons and 3D objects.
/// </summary>
public class MenuTests
{
	[Fact]
	public void StartStoryOpensTheStagePanelAndBackClosesIt()
	{
		Menu();
		MainMenu menu = Levels.Find<MainMenu>("MainMenu");
		Tap("StartGame");
		// StartGame swaps the start and options buttons for the Story, Arcade and back buttons.
		Assert.True(GameObject.Find("Story") && GameObject.Find("Arcade") && GameObject.Find("BackStart"));
		Assert.False(GameObject.Find("StartGame") || GameObject.Find("OptionsButton"));
		Tap("Story");
		// Choosing Story blocks the main menu's taps at once, before the stage panel has finished
		// opening.
		Assert.False(menu.podeClicar);
		Fases fases = Levels.Find<Fases>("MenuFases");
		MenuButton back = Levels.Find<MenuButton>("BackFases");
		// Only after 70 frames do the panel and its back button take taps.
		Engine.RunFrames(70);
		Assert.True(fases.podeClicar && back.podeClicar);
		Assert.False(GameObject.Find("MainMenuGroup"));
		Assert.True(GameObject.Find("Stage1"));
		// The first page holds only the first ten stage buttons, so Stage11 is not found.
		Assert.False(GameObject.Find("Stage11"));
		Tap("BackFases");
		Engine.RunFrames(70);
		// Closing deactivates the panel, shuts its back button and hands taps back to the main
		// menu.
		Assert.False(fases.gameObject.active || back.podeClicar);
		Assert.True(menu.podeClicar);
		Assert.True(GameObject.Find("StartGame"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void StartWaitsASecondEscapeClosesThePanelThenQuits()
	{
		// Loaded without Menu's 70-frame wait, so the block on input during the first second can
		// be seen.
		Levels.Start();
		Play.Load("main_menu");
		// Neither the button nor "i" works in the first second.
		Tap("StartGame");
		Key(KeyCode.I);
		Assert.False(GameObject.Find("Story"));
		Engine.RunFrames(60);
		Key(KeyCode.I);
		Assert.True(GameObject.Find("Story"));
		Tap("Story");
		Engine.RunFrames(70);
		// The first Escape closes the stage panel and returns taps to the main menu.
		Key(KeyCode.Escape);
		Engine.RunFrames(70);
		Assert.False(GameObject.Find("MenuFases"));
		Assert.True(Levels.Find<MainMenu>("MainMenu").podeClicar);
		// Close's Escape sits in the main menu's group, inactive while the panel was open.
		Assert.False(Application.quit);
		Key(KeyCode.Escape);
		Assert.True(Application.quit);
	}

	[Fact]
	public void LinksQuitComicsAndHelp()
	{
		// Index by index, each link button must open the URL at the same position.
		string[] links = { "Rate", "Facebook", "Studio" };
		string[] urls = { "market://details?id=com.example.cbot", "http://www.facebook.com/examplegamepage", "http://www.studio.example" };
		GameCore core = Menu();
		for (int i = 0; i < 3; i++) {
			Tap(links[i]);
			Assert.Equal(urls[i], Application.openedURL);
		}
		Tap("Quit");
		Assert.True(Application.quit);
		// Comics loads the comics level and stops the menu music.
		Tap("Comics");
		Assert.Equal("quadrinhos", Application.loadedLevelName);
		Assert.False(core.audio.isPlaying);
		core = Menu();
		Tap("Help");
		Assert.Equal("help_new", Application.loadedLevelName);
		// Help opened from the menu sets fromOptions and mutes the core's audio.
		Assert.True(core.fromOptions);
		Assert.Equal(0, core.audio.volume);
		// Help opened here leads back here on a double tap.
		Engine.RunSeconds(1);
		Tap("GuiTransp");
		Tap("GuiTransp");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void StageSelectShowsLockTimeStarsAndDoubleTapLoads()
	{
		Fases fases = StagePanel();
		// Stage 3 is locked and shows the locked texture; tapping it selects nothing, so
		// stageSelected stays 0.
		Assert.Same(fases.textureLocked, fases.vetGui[3].texture);
		Levels.Tap(fases.vetGui[3]);
		Assert.Equal(0, fases.stageSelected);
		// One tap on the completed stage 2 selects it, shows its saved 125 s as 02:05 with the
		// two-star texture, moves the marker over it and enables StartFase.
		Levels.Tap(fases.vetGui[2]);
		Assert.Equal(2, fases.stageSelected);
		Assert.Equal("02:05", fases.time.text);
		Assert.Same(fases.textureStars[2], fases.stars.texture);
		Assert.Equal(fases.vetGui[2].transform.position.x, fases.selectedButton.transform.position.x);
		Assert.True(Levels.Find<GUITexture>("StartFase").enabled);
		// A second tap on the selected stage loads it.
		Levels.Tap(fases.vetGui[2]);
		Assert.Equal("fase_2", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void StageOneGoesThroughHelpPagesLeadToStageElevenBehindTheLicence()
	{
		Fases fases = StagePanel();
		Levels.Tap(fases.vetGui[1]);
		// Stage 1 has no saved time, so it reads --:--.
		Assert.Equal("--:--", fases.time.text);
		// Taps 0.3 s apart load nothing. A third tap right after the second does load, and stage 1
		// opens help_new first.
		Engine.RunSeconds(0.3f);
		Levels.Tap(fases.vetGui[1]);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Levels.Tap(fases.vetGui[1]);
		Assert.Equal("help_new", Application.loadedLevelName);
		// Help before stage 1 ends in it.
		for (int i = 0; i < 3000 && Application.loadedLevelName == "help_new"; i++) Engine.RunFrame();
		Assert.Equal("fase_1", Application.loadedLevelName);

		// The arrows page to stages 11 to 20 and back, within the three groups; stage 11 is then
		// refused by the start button and by a double tap alike.
		foreach (bool start in new[] { true, false }) {
			// Each pass unlocks stage 11 in a new menu. The first pass tries the start button and
			// the second a double tap.
			Menu().UnlockStage(11);
			Tap("StartGame");
			Tap("Story");
			Engine.RunFrames(70);
			fases = Levels.Find<Fases>("MenuFases");
			string[] arrows = { "FasesUp", "FasesDown", "FasesDown", "FasesDown", "FasesUp", "FasesUp", "FasesDown" };
			// lista is the page shown. Up on page 1 stays on 1, and down on page 3 stays on 3.
			int[] pages = { 1, 2, 3, 3, 2, 1, 2 };
			for (int i = 0; i < arrows.Length; i++) {
				Tap(arrows[i]);
				Assert.Equal(pages[i], fases.lista);
				// Stage k sits on page (k - 1) / 10 + 1; for example k = 10 gives 0 + 1 = 1 and k
				// = 11 gives 1 + 1 = 2. So only the current page's ten buttons are active.
				for (int k = 1; k <= 30; k++) Assert.Equal((k - 1) / 10 + 1 == pages[i], fases.vetGui[k].gameObject.active);
			}
			Levels.Tap(fases.vetGui[11]);
			Assert.Equal(11, fases.stageSelected);
			if (start) Tap("StartFase");
			else Levels.Tap(fases.vetGui[11]);
			Assert.Equal("license_test", Application.loadedLevelName);
		}
		// Both refusals leave the core unlicensed.
		Assert.False(Levels.Core().licensed);
	}

	[Fact]
	public void PagedStagesScrollHideArrowsAndShowLooks()
	{
		// Before the menu loads, stage 2 is unlocked and saved with 20 s and 3 stars, so the 3D
		// stage list reflects it.
		Levels.Start().UnlockStage(2);
		Levels.Core().Save(2, 20, 3);
		Play.Load("main_menu");
		Stages stages = Levels.Find<Stages>("Stages");
		// The first three stage slots show different parts of their texture: x offsets 0, 0.125
		// and 0.25.
		float[] offsets = { 0, 0.125f, 0.25f };
		for (int i = 0; i < 3; i++) Assert.Equal(offsets[i], stages.stages[i].material.mainTextureOffset.x);
		// Text 2 shows and text 3 does not, matching the unlocked stages.
		Assert.True(stages.texts[2].enabled);
		Assert.False(stages.texts[3].enabled);
		// On the first page the down arrow can neither be tapped nor seen.
		Assert.False(stages.arrowDown.collider.enabled || stages.arrowDown.renderer.enabled);
		for (int page = 2; page <= 5; page++) {
			Levels.Tap(GameObject.Find("ArrowUp"));
			Engine.RunSeconds(1);
			Assert.Equal(page, stages.pageStages);
			// Each page moves the list 10 along z, so page p sits at (p - 1) * 10. Page 3, for
			// example, sits at 20, within 0.02.
			Assert.InRange(stages.stagesAndTexts.localPosition.z, (page - 1) * 10 - 0.02f, (page - 1) * 10 + 0.02f);
			Assert.True(stages.arrowDown.collider.enabled);
		}
		// Page 5 is the last one, and its up arrow is off.
		Assert.False(stages.arrowUp.collider.enabled || stages.arrowUp.renderer.enabled);
		Levels.Tap(GameObject.Find("ArrowDown"));
		Engine.RunSeconds(1);
		Assert.Equal(4, stages.pageStages);
		// Going down from page 5 to page 4 brings the list back to z 30.
		Assert.InRange(stages.stagesAndTexts.localPosition.z, 29.98f, 30.02f);
		Assert.True(stages.arrowUp.collider.enabled && stages.arrowUp.renderer.enabled);
		stages.RefreshStages();
		// After RefreshStages, slot 2 reads 0.25 and the other slots read 0.
		for (int i = 0; i < 3; i++) Assert.Equal(i == 2 ? 0.25f : 0, stages.stages[i].material.mainTextureOffset.x);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OptionsFlipSoundMusicLanguageAndOkSaves()
	{
		GameCore core = Menu();
		MainMenu menu = Levels.Find<MainMenu>("MainMenu");
		Tap("OptionsButton");
		MenuOptions options = Levels.Find<MenuOptions>("MenuOptions");
		// The language switch takes taps only while the panel is open.
		Tap("Language");
		Assert.False(core.isPortuguese);
		Engine.RunFrames(70);
		Assert.True(options.podeClicar && Levels.Find<OkButton>("OkButton").podeClicar);
		Tap("SoundOption");
		Tap("MusicOption");
		// Turning sound and music off also stops the menu music.
		Assert.False(core.sound || core.music || core.audio.isPlaying);
		Tap("Language");
		Assert.True(core.isPortuguese);
		// Portuguese swaps the panel's first two textures for their ptTextures counterparts.
		for (int i = 0; i < 2; i++) Assert.Same(options.ptTextures[i], options.guiMenu[i].texture);
		Tap("OkButton");
		// After OK the language switch takes no more taps, so Portuguese stays set.
		Tap("Language");
		Assert.True(core.isPortuguese);
		Engine.RunFrames(70);
		Assert.False(options.gameObject.active);
		Assert.True(menu.podeClicar && GameObject.Find("StartGame"));
		// The core is destroyed and a new one made, a frame each, to show that OK stored the
		// settings where a new GameCore reads them.
		Object.Destroy(core.gameObject);
		Engine.RunFrame();
		core = Levels.Core();
		Engine.RunFrame();
		Assert.False(core.sound || core.music);
		Assert.True(core.isPortuguese);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void CharactersBrowseBuyOpensTheOfferNbotStaysLocked()
	{
		GameCore core = Menu();
		CharacterSelect select = Levels.Find<CharacterSelect>("Characters");
		TextMesh label = Levels.Find<TextMesh>("LabelSelect");
		// On the first, already selected character, the left arrow and the select button are off.
		Assert.False(select.leftArrow.collider.enabled || select.selectCharacterButton.collider.enabled);
		Assert.Equal("selected", label.text);
		Levels.Tap(select.rightArrow);
		Assert.Equal(1, select.index);
		Assert.Equal("buy", label.text);
		// Select on a character not yet bought opens the UnlockAll offer instead.
		Levels.Tap(select.selectCharacterButton);
		Assert.True(GameObject.Find("UnlockAll"));
		// The open offer takes the taps on what lies behind it.
		Levels.Tap(select.rightArrow);
		Assert.Equal(1, select.index);
		// Store answers unpaid unless AnswerPaid was called. So full_version is asked for, but
		// nothing unlocks and the offer stays open.
		Levels.Tap(GameObject.Find("Unlock"));
		Assert.Contains("full_version", Store.asked);
		Assert.False(core.unlockedAll);
		Assert.True(GameObject.Find("UnlockAll"));
		Levels.Tap(GameObject.Find("NoThanks"));
		Assert.False(GameObject.Find("UnlockAll"));
		// At character 2, the end of the list, the label reads locked and both the right arrow and
		// select are off. selectedChar stays 0.
		Levels.Tap(select.rightArrow);
		Assert.Equal(2, select.index);
		Assert.Equal("locked", label.text);
		Assert.False(select.rightArrow.collider.enabled || select.selectCharacterButton.collider.enabled);
		Assert.Equal(0, core.selectedChar);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PaidOfferUnlocksAndSelectsEitherCharacter()
	{
		GameCore core = Menu();
		CharacterSelect select = Levels.Find<CharacterSelect>("Characters");
		Levels.Tap(select.rightArrow);
		Levels.Tap(select.selectCharacterButton);
		// After AnswerPaid, Store.Buy reports paid, so the Unlock tap unlocks everything and
		// closes the offer.
		Store.AnswerPaid();
		Levels.Tap(GameObject.Find("Unlock"));
		Assert.True(core.unlockedAll);
		Assert.False(GameObject.Find("UnlockAll"));
		// With everything unlocked, select takes character 1. Back on character 0 the label reads
		// select, and selecting it restores 0.
		Levels.Tap(select.selectCharacterButton);
		Assert.Equal(1, core.selectedChar);
		Levels.Tap(select.leftArrow);
		Assert.Equal("select", Levels.Find<TextMesh>("LabelSelect").text);
		Levels.Tap(select.selectCharacterButton);
		Assert.Equal(0, core.selectedChar);
	}

	[Fact]
	public void AfterStage15WithoutTheFullVersionTheMenuOpensTheOffer()
	{
		GameCore core = Play.Stage(15);
		Play.WalkToExit();
		// 2.5 s lets the level-complete screen appear before Next is tapped.
		Engine.RunSeconds(2.5f);
		Levels.Tap(GameObject.Find("Next"));
		Engine.RunFrames(2);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.True(GameObject.Find("UnlockAll"));
		// goToUnlockMenu is false again once the menu has opened the offer, and stage 16 stays
		// locked without the full version.
		Assert.False(core.goToUnlockMenu || core.fases[16]);
		// The offer's background is scaled to a 1280x720 screen: 2 * 1280 / 720 is about 3.556,
		// checked to three places.
		Assert.Equal(2f * 1280 / 720, GameObject.Find("UnlockBackground").transform.localScale.x, 3);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PuzzleTabsShowCollectedPiecesAndPlaceholders()
	{
		// CollectPuzzle(2, 3) leaves one piece, which shows at slot index 2 of the second puzzle's
		// tab.
		Levels.Start().CollectPuzzle(2, 3);
		Play.Load("main_menu");
		MenuPuzzle puzzle = Levels.Find<MenuPuzzle>("MenuPuzzle");
		Assert.Equal(1, Opacity("Puzzle1"));
		Levels.Tap(GameObject.Find("Puzzle2"));
		// The chosen tab is fully opaque, and the other four dim to 0.5.
		for (int i = 1; i <= 5; i++) Assert.Equal(i == 2 ? 1 : 0.5f, Opacity("Puzzle" + i));
		for (int i = 0; i < 9; i++) {
			// Of the nine slots only index 2 shows a piece from objpuzzle2, the rest show
			// objpuzzle0, and puzzle 1's pieces stay hidden.
			Assert.Equal(i == 2, puzzle.objpuzzle2[i].active);
			Assert.Equal(i != 2, puzzle.objpuzzle0[i].active);
			Assert.False(puzzle.objpuzzle1[i].active);
		}
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AchievementsDragWithinLimitsAndCoast()
	{
		Menu();
		Transform list = GameObject.Find("AchievementsList").transform;
		MainMenu menu = Levels.Find<MainMenu>("MainMenu");
		Vector2 at = Levels.ScreenOf(GameObject.Find("ImgAchievements"));
		// The finger goes down 30 pixels below the image's screen point and then moves by the
		// offsets below.
		int finger = Input.AddTouch(new Vector2(at.x, at.y - 30));
		Engine.RunFrame();
		// The first move only starts the drag; at the top a drag down is refused.
		float[] moves = { -25, -30, 30 };
		// From -30 to +30 the finger rises 60 pixels and the list moves -60 / 96 (-0.625) in z, so
		// 96 pixels make one unit.
		float[] zs = { 0, 0, -60 / 96f };
		for (int i = 0; i < 3; i++) {
			Input.MoveTouch(finger, new Vector2(at.x, at.y + moves[i]));
			Engine.RunFrame();
			Assert.Equal(zs[i], list.localPosition.z, 3);
		}
		Input.EndTouch(finger);
		Engine.RunFrames(2);
		Assert.Same(GameObject.Find("ImgAchievements"), menu.touchedObject);
		// Released mid-drag, the list carries on more than 0.5 beyond where the finger left it.
		Assert.True(list.localPosition.z < zs[2] - 0.5f);
		Engine.RunSeconds(3);
		// After 3 s the coasting has stopped at z -10.
		Assert.Equal(-10, list.localPosition.z, 3);
		// A tap away from any object clears touchedObject.
		Levels.Tap(new Vector2(5, 5));
		Assert.Null(menu.touchedObject);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Starts a new game on main_menu and runs 70 frames so the menu is past its opening and takes
	/// taps.
	/// </summary>
	static GameCore Menu()
	{
		GameCore core = Levels.Start();
		Play.Load("main_menu");
		Engine.RunFrames(70);
		return core;
	}

	/// <summary>
	/// The stage panel opened by start and story, from a saved game with stage 2 done in 2:05 for
	/// two stars.
	/// </summary>
	static Fases StagePanel()
	{
		GameCore core = Menu();
		core.UnlockStage(2);
		// Save takes the stage, seconds and stars: 125 s shows as 02:05, with two stars.
		core.Save(2, 125, 2);
		Tap("StartGame");
		Tap("Story");
		Engine.RunFrames(70);
		return Levels.Find<Fases>("MenuFases");
	}

	static float Opacity(string name) { return GameObject.Find(name).renderer.material.color.a; }

	/// <summary>
	/// Looks the button up as a GUITexture, so it fits only the menu's 2D buttons.
	/// </summary>
	static void Tap(string gui) { Levels.Tap(Levels.Find<GUITexture>(gui)); }

	/// <summary>
	/// The key is held for one frame and released in the next.
	/// </summary>
	static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.RunFrame();
		Input.SetKey(key, false);
		Engine.RunFrame();
	}
}
