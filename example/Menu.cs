/*
 * Builds the main menu scene in code: a HUD root with its orthographic camera and the MainMenu
 * script, a group of GUITexture buttons, two panels for stages and options, and 3D menu objects
 * placed in HUD camera units. Most of the work is cross-wiring. Each script is handed references
 * to the others, to the shared GuiFeint strip and to the button group, all within this one call.
 * The panels and the unlock offer are switched off last, after everything inside them is wired.
 */
using UnityEngine;

/// <summary>
/// The main menu ("main_menu"): its GUITexture buttons on the left of the screen, the stage and
/// options panels that open over them, and the 3D menu objects (characters, paged stages, puzzles,
/// achievements, the unlock offer) on the right, under the HUD camera at the origin.
/// </summary>
public static partial class Levels
{
	/// <summary>
	/// Build calls this for "main_menu". Every menu object is made fresh here, but Core returns the
	/// GameCore it finds by name when one already exists.
	/// </summary>
	public static void MainMenu()
	{
		GameCore core = Core();
		// The clip is swapped on every menu load. It only starts playing when the music setting is
		// on; otherwise the source keeps the new clip and stays stopped.
		core.audio.clip = Clip("menu music");
		if (core.music) core.audio.Play();

		// The HUD root sits at the origin, so its children's local positions are also their world
		// positions. ScreenOf reads those positions to turn an object into a screen point.
		Transform hud = Obj("HUD", null, 0, 0, 0).transform;
		MainMenu mainMenu = Obj("MainMenu", hud, 0, 0, 0).AddComponent<MainMenu>();
		mainMenu.cameraHud = HudCamera(hud);

		// ---- the menu's buttons, collapsed as one group when a panel opens ----
		GameObject group = Obj("MainMenuGroup", null, 0, 0, 0);
		// GuiFeint is kept outside MainMenuGroup, so collapsing the group leaves it alone. The
		// same object is handed to the stage and options panel scripts.
		GUITexture feint = Gui("GuiFeint", null, 0, 0.5f, 0.02f, 1);
		feint.gameObject.AddComponent<EfeitoMenu>();
		GameObject guiFeint = feint.gameObject;
		// StartGame is handed every button of the first screen: itself, Options, Story, Arcade,
		// BackStart and Coming. Arcade, BackStart and Coming get no script of their own.
		StartGame startGame = Gui("StartGame", group.transform, 0.3f, 0.5f, 0.2f, 0.1f).gameObject.AddComponent<StartGame>();
		startGame.scriptMainMenu = mainMenu;
		startGame.startGame = startGame.gameObject;
		Options options = Gui("OptionsButton", group.transform, 0.3f, 0.35f, 0.2f, 0.1f).gameObject.AddComponent<Options>();
		options.scriptMainMenu = mainMenu;
		startGame.options = options.gameObject;
		StartStory story = Gui("Story", group.transform, 0.2f, 0.5f, 0.15f, 0.1f).gameObject.AddComponent<StartStory>();
		story.scriptMainMenu = mainMenu;
		startGame.story = story.gameObject;
		startGame.arcade = Gui("Arcade", group.transform, 0.4f, 0.5f, 0.15f, 0.1f).gameObject;
		startGame.back = Gui("BackStart", group.transform, 0.3f, 0.2f, 0.15f, 0.1f).gameObject;
		startGame.coming = Gui("Coming", group.transform, 0.4f, 0.6f, 0.15f, 0.05f).gameObject;
		Gui("Quit", group.transform, 0.05f, 0.9f, 0.06f, 0.08f).gameObject.AddComponent<Close>().scriptMainMenu = mainMenu;
		Rate rate = Gui("Rate", group.transform, 0.05f, 0.1f, 0.06f, 0.08f).gameObject.AddComponent<Rate>();
		rate.scriptMainMenu = mainMenu;
		rate.facebook = Gui("Facebook", group.transform, 0.12f, 0.1f, 0.06f, 0.08f);
		rate.gardebex = Gui("Studio", group.transform, 0.19f, 0.1f, 0.06f, 0.08f);
		OpenHQ comics = Gui("Comics", group.transform, 0.26f, 0.1f, 0.06f, 0.08f).gameObject.AddComponent<OpenHQ>();
		// Help is a plain texture held by the comics button.
		comics.help = Gui("Help", group.transform, 0.33f, 0.1f, 0.06f, 0.08f);

		// ---- the stage panel: three groups of ten stages, the chosen stage's time and stars ----
		GameObject panel = Obj("MenuFases", null, 0.5f, 0.5f, 0);
		// Children take their world position through this scale. With x scale 0 and y scale 0.01,
		// Stage1 at local (0.1, 0.7) sits at (0.5, 0.507), so every panel button gathers at the
		// screen centre while the panel keeps this scale.
		panel.transform.localScale = new Vector3(0, 0.01f, 1);
		Fases fases = panel.AddComponent<Fases>();
		MenuFases menuFases = panel.AddComponent<MenuFases>();
		fases.vetGui = new GUITexture[31];
		// Slot 0 is a zero-sized texture off screen, so slots 1 to 30 line up with stage numbers;
		// vetGui[2] is stage 2.
		fases.vetGui[0] = Gui("Stage0", panel.transform, -1, -1, 0, 0);
		GameObject[] groups = new GameObject[3];
		for (int g = 0; g < 3; g++) {
			groups[g] = Obj("Fases" + (g * 10 + 1) + "_" + (g * 10 + 10), panel.transform, 0, 0, 0);
			for (int i = 0; i < 10; i++) {
				// Each group is five columns by two rows. For g 1 and i 7, the texture is Stage18
				// in column 2 and row 1, at (0.3, 0.55). All three groups use the same ten spots.
				fases.vetGui[g * 10 + i + 1] = Gui("Stage" + (g * 10 + i + 1), groups[g].transform, 0.1f + (i % 5) * 0.1f, 0.7f - (i / 5) * 0.15f, 0.08f, 0.12f);
			}
		}
		fases.textureLocked = Art();
		fases.textureStars = Arts(4);
		// The selection marker starts at x 10, which ScreenOf puts ten screen widths to the right,
		// so it is out of view until it is moved.
		fases.selectedButton = Gui("Selected", panel.transform, 10, 0.7f, 0.09f, 0.13f).gameObject;
		fases.time = Label("StageTime", panel.transform, 0.3f, 0.3f);
		fases.stars = Gui("StageStars", panel.transform, 0.3f, 0.25f, 0.1f, 0.05f);
		fases.txt = Label("Layout", panel.transform, 0.3f, 0.9f);
		fases.startFases = panel;
		fases.arrowUp = Gui("FasesUp", panel.transform, 0.6f, 0.8f, 0.05f, 0.05f).gameObject;
		fases.arrowDown = Gui("FasesDown", panel.transform, 0.6f, 0.3f, 0.05f, 0.05f).gameObject;
		StartFase startFase = Gui("StartFase", panel.transform, 0.45f, 0.2f, 0.12f, 0.08f).gameObject.AddComponent<StartFase>();
		startFase.scriptFases = fases;
		startFase.startActive = Art();
		// The back button shares the time label, star texture and selection marker with Fases, so
		// both scripts act on the same objects.
		MenuButton back = Gui("BackFases", panel.transform, 0.1f, 0.2f, 0.08f, 0.08f).gameObject.AddComponent<MenuButton>();
		back.mainMenu = group;
		back.scriptPlay = startGame;
		back.scriptFases = fases;
		back.selected_button = fases.selectedButton;
		back.time = fases.time;
		back.guiFeint = guiFeint;
		back.scriptMainMenu = mainMenu;
		back.stars = fases.stars;
		// These are empty arrays rather than null, so any loop over them does nothing.
		back.guiTextures = new GUITexture[0];
		back.guiObj = new GameObject[0];
		menuFases.mainMenu = group;
		menuFases.scriptMenuButton = back;
		menuFases.scriptFases = fases;
		menuFases.time = fases.time;
		menuFases.selected_button = fases.selectedButton;
		menuFases.guiFeint = guiFeint;
		menuFases.imgsPT = Arts(2);
		menuFases.imgsEN = Arts(2);
		menuFases.background = Gui("FasesBackground", panel.transform, 0.35f, 0.5f, 0.7f, 0.9f);
		// guiTexture is the GUITexture that Gui added to the StartFase object.
		menuFases.start = startFase.guiTexture;
		// StartStory is handed the panel, each ten-stage group and both panel scripts. Program
		// taps Story and then runs frames before it taps a stage.
		story.menuFases = panel;
		story.fases1_10 = groups[0];
		story.fases11_20 = groups[1];
		story.fases21_30 = groups[2];
		story.scriptFases = fases;
		story.scriptMenuFases = menuFases;

		// ---- the options panel ----
		GameObject optionsPanel = Obj("MenuOptions", null, 0.5f, 0.5f, 0);
		// The options panel starts with the same collapsed scale as the stage panel.
		optionsPanel.transform.localScale = new Vector3(0, 0.01f, 1);
		MenuOptions menuOptions = optionsPanel.AddComponent<MenuOptions>();
		OkButton ok = Gui("OkButton", optionsPanel.transform, 0.3f, 0.2f, 0.1f, 0.08f).gameObject.AddComponent<OkButton>();
		ok.mainMenu = group;
		ok.scriptOptions = options;
		ok.scriptMenuOptions = menuOptions;
		ok.guiFeint = guiFeint;
		ok.scriptMainMenu = mainMenu;
		// Sound and Music are handed nothing here.
		Gui("SoundOption", optionsPanel.transform, 0.2f, 0.5f, 0.1f, 0.1f).gameObject.AddComponent<Sound>();
		Gui("MusicOption", optionsPanel.transform, 0.4f, 0.5f, 0.1f, 0.1f).gameObject.AddComponent<Music>();
		menuOptions.mainMenu = group;
		menuOptions.scriptOkButton = ok;
		menuOptions.scriptFases = fases;
		menuOptions.guiFeint = guiFeint;
		// The background and the OK button's texture, in that order.
		menuOptions.guiMenu = new GUITexture[] { Gui("OptionsBackground", optionsPanel.transform, 0.3f, 0.5f, 0.5f, 0.8f), ok.guiTexture };
		menuOptions.enTextures = Arts(2);
		menuOptions.ptTextures = Arts(2);
		menuOptions.guis = new GUITexture[] { Gui("Language", optionsPanel.transform, 0.3f, 0.7f, 0.15f, 0.08f) };
		options.menuOptions = optionsPanel;
		options.scriptMenuOptions = menuOptions;

		// ---- 3D menu objects ----
		CharacterSelect select = Obj("Characters", hud, 8, 3, 2).AddComponent<CharacterSelect>();
		select.scripMainMenu = mainMenu;
		// The three characters share the selector's origin, stacked on the same spot.
		select.characters = new GameObject[] { Obj("CharDefault", select.transform, 0, 0, 0), Obj("CharPumpkin", select.transform, 0, 0, 0), Obj("CharNbot", select.transform, 0, 0, 0) };
		// Positions here are world positions in HUD units. With the 10-unit half height, LeftArrow
		// at (5, 3) shows on an 800 by 600 screen at x (5 / 13.33 + 1) / 2 × 800 = 550 and y (3 /
		// 10 + 1) / 2 × 600 = 390.
		select.leftArrow = Button("LeftArrow", hud, 5, 3, 2);
		select.rightArrow = Button("RightArrow", hud, 11, 3, 2);
		select.selectCharacterButton = Button("SelectCharacter", hud, 8, 1, 2);
		select.labelSelect = Text("LabelSelect", hud, 8, 0).gameObject;
		select.imageLeft = Obj("ImageLeft", hud, 5, 4, 3).AddComponent<MeshRenderer>();
		select.imageRight = Obj("ImageRight", hud, 11, 4, 3).AddComponent<MeshRenderer>();
		mainMenu.scriptCharacterSelect = select;

		Stages stages = Obj("Stages", hud, 8, -3, 3).AddComponent<Stages>();
		stages.stagesAndTexts = Obj("StagesAndTexts", stages.transform, 0, 0, 0).transform;
		stages.texts = new MeshRenderer[31];
		for (int i = 0; i < 30; i++) {
			// Each card and its caption share a spot. Cards run six across on x, and each next six
			// sit 10 units further back on z, so card 13 (i 12) is at x 0, z 20. stages.stages is
			// filled in place, so Stages must already hold an array of at least 30. texts has 31
			// slots with slot 0 left null.
			stages.stages[i] = Obj("StageCard" + (i + 1), stages.stagesAndTexts, i % 6, 0, (i / 6) * 10).AddComponent<MeshRenderer>();
			stages.texts[i + 1] = Obj("StageText" + (i + 1), stages.stagesAndTexts, i % 6, 0, (i / 6) * 10).AddComponent<MeshRenderer>();
			stages.texts[i + 1].enabled = false;
		}
		stages.arrowUp = Button("ArrowUp", hud, 12, -2, 2);
		stages.arrowDown = Button("ArrowDown", hud, 12, -4, 2);
		// This is a GUIText, so (0.8, 0.3) is a screen fraction, not HUD units, even though its
		// parent is the HUD.
		stages.text = Label("StagesText", hud, 0.8f, 0.3f);
		mainMenu.scriptStages = stages;

		MenuPuzzle puzzle = Obj("MenuPuzzle", hud, 4, -6, 4).AddComponent<MenuPuzzle>();
		// The six piece arrays belong to MenuPuzzle and are filled in place, so each must already
		// exist with at least nine slots. The tabs array below likewise needs five.
		GameObject[][] pieces = { puzzle.objpuzzle0, puzzle.objpuzzle1, puzzle.objpuzzle2, puzzle.objpuzzle3, puzzle.objpuzzle4, puzzle.objpuzzle5 };
		for (int p = 0; p < 6; p++) {
			// Nine pieces form a 3 by 3 grid; piece 6 (i 5) sits at (2, 1).
			for (int i = 0; i < 9; i++) pieces[p][i] = Obj("Puzzle" + p + "Piece" + (i + 1), puzzle.transform, i % 3, i / 3, 0);
		}
		HudPuzzle hudPuzzle = puzzle.gameObject.AddComponent<HudPuzzle>();
		// The tabs run along the bottom at x 2, 4.5, 7, 9.5 and 12.
		for (int i = 0; i < 5; i++) hudPuzzle.tabs[i] = Button("Puzzle" + (i + 1), hud, 2 + i * 2.5f, -6.8f, 2);
		puzzle.scriptHudPuzzle = hudPuzzle;
		mainMenu.scriptMenuPuzzle = puzzle;

		// No reference to this button is kept, so anything that uses it must find it by name.
		Button("ImgAchievements", hud, 11, 6, 2);
		MenuSlide slide = Obj("AchievementsList", hud, 6, 6, 0).AddComponent<MenuSlide>();
		slide.scriptMainMenu = mainMenu;
		slide.menuLimit = -10;

		// The unlock offer lies in front of the rest, hidden until opened.
		UnlockAll unlock = Obj("UnlockAll", hud, 0, 0, 1).AddComponent<UnlockAll>();
		// Its background, a plane of 10 by 10 before its scale, takes the taps that miss its buttons.
		GameObject background = Button("UnlockBackground", unlock.transform, 0, 0, 0.5f);
		background.GetComponent<BoxCollider>().size = new Vector3(10, 0.1f, 10);
		unlock.background = background.transform;
		// The offer sits at z 1, so its buttons are at world z 1 and the background at 1.5. Seen
		// from the camera at the origin looking along z, a ray reaches a button before the
		// background behind it.
		Button("Unlock", unlock.transform, -3, -3, 0);
		Button("NoThanks", unlock.transform, 3, -3, 0);
		// One blank texture fills all six language slots.
		unlock.backgroundEn = unlock.backgroundPt = unlock.unlockEn = unlock.unlockPt = unlock.noThanksEn = unlock.noThanksPt = Art();
		mainMenu.unlockMenu = unlock.gameObject;

		// Panels and the offer start hidden; opening them shows them.
		panel.SetActiveRecursively(false);
		optionsPanel.SetActiveRecursively(false);
		// These objects are switched off only after all wiring, so the references handed to
		// scripts point at objects that already exist. Switching off the offer's root hides its
		// background and buttons too.
		unlock.gameObject.SetActiveRecursively(false);
	}
}
