/*
 * Builds one stage scene in code, the same for every fase_N except fase_47, which adds a Bezier to
 * the exit door and a CameraFPS to the main camera. The HUD, pause, customize and level-complete
 * objects are placed in HUD camera units under a root at the origin; the world objects lie in the
 * z -3 plane on two floors. Scripts are handed their objects through fields, and the other objects
 * carry the names by which they are found, such as player_handle and the player that Action looks
 * up in Start. The exit door ties a run to the complete screen: it holds the HUD buttons, the fade
 * and LevelCompleteMenu, and the RunTime timer holds the door.
 */
using UnityEngine;

/// <summary>
/// A stage level ("fase_N"): the HUD at the origin under its own camera, the player on a floor at
/// z -3 walking right into the exit door at x 14, and a second floor at y 30 that holds the
/// holograms, doors, emitter, puzzle piece and camera zones.
/// </summary>
public static partial class Levels
{
	/// <summary>
	/// Build calls this for any level whose name starts with fase_. It takes no stage number.
	/// </summary>
	public static void Stage()
	{
		// Makes the GameCore when a stage is the first level built. Action looks GameCore up by
		// name.
		Core();

		// ---- HUD ----
		Transform hud = Obj("HUD", null, 0, 0, 0).transform;
		// The stage gets its own HUD camera, with the same 10-unit half height that ScreenOf
		// assumes.
		Camera cameraHud = HudCamera(hud);
		GameObject buttons = Obj("ButtonsAndTimer", hud, 0, 0, 0);
		GameObject dirLeft = Button("DirLeft", buttons.transform, -11, -6.3f, 2);
		// DirRight at (-2.4, -6.3) shows on an 800 by 600 screen at x (-2.4 / 13.33 + 1) / 2 × 800
		// ≈ 328 and y (-0.63 + 1) / 2 × 600 = 111. Program holds a finger there to walk right.
		GameObject dirRight = Button("DirRight", buttons.transform, -2.4f, -6.3f, 2);
		GameObject actionButton = Button("ActionButton", buttons.transform, 11.6f, -5.84f, 2);
		GameObject pauseButton = Button("PauseButton", buttons.transform, 12, 8.5f, 2);
		// Restart gets no reference, so it is reached by name.
		Button("RestartButton", buttons.transform, 9.5f, 8.5f, 2);
		Timer timer = Text("TIMER", buttons.transform, 0, 8.5f).gameObject.AddComponent<Timer>();
		// timer.text is the TextMesh on the same object; Program reads the run time from it.
		timer.text = timer.GetComponent<TextMesh>();

		// Action stays outside the HUD. Its Start finds player_handle, the active player and
		// GameCore by name, so those must exist when it starts.
		GameObject actionObj = new GameObject("Action");
		Action action = actionObj.AddComponent<Action>();
		action.actionButton = actionButton;
		// Action's doc indexes the button textures 1 to 4 by hologram, so a fifth slot, slot 0,
		// comes first.
		action.buttons = Arts(5);

		GameObject hudObj = Obj("HUDIngame", hud, 0, 0, 0);
		Joystick joystick = hudObj.AddComponent<Joystick>();
		HUDIngame hudIngame = hudObj.AddComponent<HUDIngame>();
		hudIngame.cameraHud = cameraHud;
		hudIngame.buttonsAndTimer = buttons;
		hudIngame.dirLeft = dirLeft;
		hudIngame.dirRight = dirRight;
		hudIngame.action = actionButton;
		hudIngame.timeCount = timer;
		hudIngame.scriptJoystick = joystick;
		hudIngame.scriptAction = action;
		// lastTouched starts as the pause button rather than null.
		hudIngame.lastTouched = pauseButton;

		// BackToGame, GoToMenu and CustomizeControls are built for lookup by name. The audio and
		// control toggles and their labels are handed to HUDIngame.
		GameObject pause = Obj("PauseMenu", hud, 0, 0, 0);
		hudIngame.pauseMenu = pause;
		Button("BackToGame", pause.transform, 0, 3, 2);
		Button("GoToMenu", pause.transform, 0, 1, 2);
		hudIngame.sound = Button("Sound", pause.transform, -3, -1, 2);
		hudIngame.music = Button("Music", pause.transform, 3, -1, 2);
		hudIngame.arrow = Button("Arrow", pause.transform, -3, -3, 2);
		hudIngame.tilt = Button("Tilt", pause.transform, 3, -3, 2);
		Button("CustomizeControls", pause.transform, 0, -5, 2);
		hudIngame.controlTypeGroup = Obj("ControlType", pause.transform, 0, -3, 2);
		hudIngame.audioGroup = Obj("AudioGroup", pause.transform, 0, -1, 2).transform;
		hudIngame.imgAudio = Obj("ImgAudio", pause.transform, 0, -1, 3).AddComponent<MeshRenderer>().transform;
		hudIngame.imgControl = Obj("ImgControl", pause.transform, 0, -3, 3).AddComponent<MeshRenderer>();
		hudIngame.labelArrow = Text("LabelArrow", pause.transform, -3, -4);
		hudIngame.labelBack = Text("LabelBack", pause.transform, 0, 2);
		hudIngame.labelCustomize = Text("LabelCustomize", pause.transform, 0, -6);

		// The skip button hangs off the HUD root, not the pause menu, and carries its own label as
		// a child.
		GameObject skip = Button("SkipLevel", hud, 4, -6.5f, 2);
		hudIngame.skipButton = skip;
		hudIngame.labelSkip = Text("LabelSkip", skip.transform, 0, 0);

		GameObject customize = Obj("CustomizeMenu", hud, 0, 0, 0);
		hudIngame.customizeMenu = customize;
		// Copies of the three play buttons sit at the same HUD positions. All three share the
		// CustomizeButton tag.
		hudIngame.dirLeftCustom = Button("DirLeftCustom", customize.transform, -11, -6.3f, 2);
		hudIngame.dirRightCustom = Button("DirRightCustom", customize.transform, -2.4f, -6.3f, 2);
		hudIngame.actionCustom = Button("ActionCustom", customize.transform, 11.6f, -5.84f, 2);
		hudIngame.dirLeftCustom.tag = hudIngame.dirRightCustom.tag = hudIngame.actionCustom.tag = "CustomizeButton";
		hudIngame.minus = Button("Minus", customize.transform, -3, 5, 2);
		hudIngame.plus = Button("Plus", customize.transform, 3, 5, 2);
		Button("Back", customize.transform, -8, 5, 2);
		Button("Reset", customize.transform, 8, 5, 2);
		hudIngame.labelBackCustomize = Text("LabelBackCustomize", customize.transform, -8, 4);
		hudIngame.labelResetCustomize = Text("LabelResetCustomize", customize.transform, 8, 4);

		GUITexture fade = Gui("Fade", hud, 0.5f, 0.5f, 1, 1);
		// The fade starts off. HUDIngame and the exit door both hold it.
		fade.enabled = false;
		hudIngame.fadeTexture = fade;

		// ---- level complete screen ----
		GameObject complete = Obj("LevelCompleteMenu", hud, 0, 0, 0);
		MenuLevelComplete menu = complete.AddComponent<MenuLevelComplete>();
		// The complete screen's buttons are reached by name; Program taps Next to go on to the
		// following stage.
		Button("Next", complete.transform, 6, -4, 2);
		Text("NextLabel", complete.transform, 6, -5);
		Button("RestartButtonComplete", complete.transform, 0, -4, 2);
		Button("GoToMenuComplete", complete.transform, -6, -4, 2);
		// The complete screen keeps its own Timer, apart from TIMER on the HUD. MenuLevelComplete
		// and RunTime both hold it.
		Timer menuTimer = Text("MenuTimer", complete.transform, 0, 7).gameObject.AddComponent<Timer>();
		menuTimer.text = menuTimer.GetComponent<TextMesh>();
		menu.tempo = menuTimer;
		GameObject star = Obj("Star", complete.transform, 0, 0, 2);
		menu.star = star;
		menu.star1 = Obj("Star1", complete.transform, -3, 2, 2).transform;
		menu.star2 = Obj("Star2", complete.transform, 0, 2, 2).transform;
		menu.star3 = Obj("Star3", complete.transform, 3, 2, 2).transform;
		menu.menuReturn = Gui("MenuReturn", complete.transform, 0.2f, 0.9f, 0.1f, 0.1f);
		menu.menuRetry = Gui("MenuRetry", complete.transform, 0.5f, 0.9f, 0.1f, 0.1f);
		menu.menuNext = Gui("MenuNext", complete.transform, 0.8f, 0.9f, 0.1f, 0.1f);
		menu.newRecord = Gui("NewRecord", complete.transform, 0.5f, 0.6f, 0.2f, 0.1f);
		// NewRecord carries both a GUITexture and a disabled MeshRenderer.
		menu.newRecord.gameObject.AddComponent<MeshRenderer>().enabled = false;
		menu.background = Gui("Background", complete.transform, 0.5f, 0.5f, 0.6f, 0.6f);
		// restart and next are the same textures as menuRetry and menuNext.
		menu.restart = menu.menuRetry;
		menu.next = menu.menuNext;
		menu.imgsPT = Arts(3);
		menu.imgsEN = Arts(3);
		// RunTime also needs the exit door, which is set further down once the door exists.
		MenuLevelCompleteTimer runTime = Text("RunTime", complete.transform, 0, 0).gameObject.AddComponent<MenuLevelCompleteTimer>();
		runTime.text = runTime.GetComponent<TextMesh>();
		runTime.tempo = menuTimer;

		// ---- player ----
		new GameObject("player_handle").AddComponent<playerHandle>();
		// The floor is centred at x 20 and 80 wide, so it spans x -20 to 60 with its top at y 0.
		// The player at y 1.01 stands just above it, and both lie in the z -3 plane.
		Box("Floor", "Untagged", 20, -1, 80, 2, false);
		// Action.Start finds the selected player with GameObject.Find on
		// playerHandle.player_active, so that value must name this object.
		GameObject player = Obj("player_default", null, 0, 1.01f, -3);
		player.tag = "cbot";
		// Turned 90 degrees about y to face +x, toward the exit door.
		player.transform.localEulerAngles = new Vector3(0, 90, 0);
		player.AddComponent<CharacterController>();
		Animation animation = player.AddComponent<Animation>();
		foreach (string clip in new string[] { "WALK", "STOPED", "SHOOT_C", "SHOOT_F", "SHOOT_T" }) animation.AddClip(clip);
		CharacterControl control = player.AddComponent<CharacterControl>();
		// This one AudioSource is the emitter for every action sound that Action plays.
		control.soundEmitter = player.AddComponent<AudioSource>();
		control.sound_gravity = Clip("gravity");
		control.sound_dash = Clip("dash");
		control.sound_jump = Clip("jump");
		control.sound_shoot = Clip("shoot");
		control.soundEmissor = new AudioClip[] { Clip("hologram") };
		control.musics = new AudioClip[] { Clip("music1"), Clip("music2") };
		// Mira is a child one unit ahead on local z, turned like the HUD buttons.
		control.mira = Obj("Mira", player.transform, 0, 0, 1).transform;
		control.mira.localEulerAngles = new Vector3(270, 0, 0);
		Transform armature = Obj("Armature", player.transform, 0, 0, 0).transform;
		control.armature = armature;
		GameObject arm = Obj("player_arm", armature, 0, 0, 0);
		arm.AddComponent<MeshRenderer>();
		GameObject weapon = Obj("arma", armature, 0, 0, 0);
		weapon.AddComponent<MeshRenderer>().materials = new Material[] { new Material(), new Material() };
		ColorCbot color = arm.AddComponent<ColorCbot>();
		color.braco = weapon;
		// ColorCbot on the arm is handed the two-material weapon and the player's control script.
		color.scriptChar = control;

		// The shot starts parked at y -50, far below both floors. It is a trigger tagged tiro,
		// with a Rigidbody.
		GameObject shot = Obj("Shoot", null, 0, -50, -3);
		shot.tag = "tiro";
		shot.AddComponent<BoxCollider>().isTrigger = true;
		shot.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<Shoot>();
		shot.AddComponent<RotateShoot>();

		// The tilt control steers in tilt mode. The older screen arrows, which clear the player's
		// flags whenever no finger is on them, are built hidden.
		new GameObject("TiltControl").AddComponent<Tilt>();
		GameObject guiControls = new GameObject("GUIControls");
		Gui("GUIDirLeft", guiControls.transform, 0.05f, 0.45f, 0.08f, 0.12f).gameObject.AddComponent<DirLeft>();
		Gui("GUIDirRight", guiControls.transform, 0.15f, 0.45f, 0.08f, 0.12f).gameObject.AddComponent<DirRight>();
		guiControls.SetActiveRecursively(false);

		// ---- camera and labels ----
		GameObject main = Obj("Main Camera", null, 0, 5, -22);
		// The MainCamera tag makes this the camera that Camera.main returns.
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.AddComponent<SmoothFollow2D>();
		Obj("Spot", null, 0, 10, -10).AddComponent<SmoothLookAt>();
		MonitorStage monitor = Obj("Monitor", null, -5, 4, -2).AddComponent<MonitorStage>();
		// StageNumber and StageText are stacked one unit apart on the monitor.
		monitor.stageNumber = Text("StageNumber", monitor.transform, 0, 0);
		monitor.stageText = Text("StageText", monitor.transform, 0, 1);
		Gui("Bar", null, 0.75f, 0.8f, 0.1f, 0.05f).gameObject.AddComponent<RepositionHUD>();
		RepositionHuds huds = new GameObject("Huds").AddComponent<RepositionHuds>();
		// Bar carries its own RepositionHUD, while Bar2 is listed in the huds array of
		// RepositionHuds.
		huds.huds = new Transform[] { Gui("Bar2", null, 0.75f, 0.75f, 0.1f, 0.05f).transform };
		FontSize fontSize = Label("Hint", null, 0.5f, 0.1f).gameObject.AddComponent<FontSize>();
		fontSize.fonts = new Font[9];
		// Nine fonts, named font0 to font8.
		for (int i = 0; i < 9; i++) fontSize.fonts[i] = new Font { name = "font" + i };

		// ---- exit door ----
		GameObject exit = Obj("ExitDoor", null, 14, 1, -3);
		// The door trigger, 1 wide at x 14, spans x 13.5 to 14.5 and y 0 to 2. Its near edge is
		// 13.5 units right of the player's start.
		GameObject door = Obj("DoorFinal", exit.transform, 0, 0, 0);
		door.AddComponent<BoxCollider>().isTrigger = true;
		door.GetComponent<BoxCollider>().size = new Vector3(1, 2, 2);
		DoorFinal doorFinal = door.AddComponent<DoorFinal>();
		// The door is handed the HUD buttons, the fade and the complete screen.
		doorFinal.buttonsTimer = buttons;
		doorFinal.fadeTexture = fade;
		doorFinal.levelCompleteMenu = complete;
		runTime.door = doorFinal;
		// This reads the loaded level's name because Build passes no name here. It relies on that
		// name already being set when the level is built.
		if (Application.loadedLevelName == "fase_47") {
			door.AddComponent<Bezier>();
			main.AddComponent<CameraFPS>();
		}

		// ---- second floor: holograms, doors, emitter, puzzle piece, camera zones ----
		Box("Floor2", "Untagged", 45, 29, 150, 2, false);
		// Floor2 is centred at x 45 and 150 wide, so it spans x -30 to 120 with its top at y 30.
		// The hologram tags are the same strings that Action.DoAction matches against the player's
		// activeHologram.
		string[] holograms = { "cubo_verde", "cubo_amarelo", "cubo_azul", "cubo_vermelho" };
		for (int i = 0; i < holograms.Length; i++) {
			// Trigger cubes sit at x -20, -14, -8 and -2, one unit above the upper floor.
			GameObject cube = Box("Hologram" + i, holograms[i], -20 + i * 6, 31, 1, 1, true);
			cube.AddComponent<RotateRight>().Factor = 90;
		}

		// A solid door at x 20 on the upper floor, with an Open clip and a door sound.
		GameObject red = Box("DoorRed", "Untagged", 20, 31, 1, 2, false);
		red.AddComponent<Animation>().AddClip("Open");
		red.AddComponent<AudioSource>().clip = Clip("door");
		DoorRed doorRed = red.AddComponent<DoorRed>();
		doorRed.portaMat = Obj("PortaMat", red.transform, 0, 0, 0);
		// Its second material is the glow, dark until a shot lights it.
		doorRed.portaMat.AddComponent<MeshRenderer>().materials = new Material[] { new Material(), new Material { color = new Color(0, 0, 0, 0) } };
		// A solid wall tagged wall at x 40.
		Box("Wall", "wall", 40, 31, 1, 2, false);

		GameObject white = Obj("DoorWhite", null, 60, 32, -3);
		white.AddComponent<Animation>().AddClip("Open");
		white.animation.AddClip("Close");
		white.AddComponent<AudioSource>().clip = Clip("door");
		DoorWhite doorWhite = white.AddComponent<DoorWhite>();
		// The close zone overlaps the far end of the open zone: entering it closes the door.
		Box("DoorOpenZone", "Untagged", 58, 31, 3, 2, true).AddComponent<OpenDoor>().door = doorWhite;
		// The open zone spans x 56.5 to 59.5 and the close zone 59 to 60, so they overlap from 59
		// to 59.5, just before the door at 60.
		Box("DoorCloseZone", "Untagged", 59.5f, 31, 1, 2, true).AddComponent<CloseDoor>().door = doorWhite;

		GameObject emitter = Box("Emissor", "Untagged", 80, 31, 1, 1, true);
		emitter.AddComponent<MeshRenderer>();
		EmissorEffect effect = emitter.AddComponent<EmissorEffect>();
		effect.destroyable = true;
		// The sparks are parked at y -50 like the shot. The light and the small cube sit at the
		// emitter's x of 80.
		effect.sparks = Obj("Sparks", null, 0, -50, -3);
		effect.transformSpark = Obj("SparkPoint", emitter.transform, 0, 0, 0).transform;
		effect.emissorLight = Obj("EmissorLight", null, 80, 32, -3);
		effect.cubinho = Obj("Cubinho", null, 80, 31, -3);
		effect.cubinho.AddComponent<RotateForward>().Factor = 120;

		// The piece at x 90 holds a plane half a unit below it and a trigger that carries
		// PiecePuzzle.
		GameObject piece = Obj("Piece", null, 90, 31, -3);
		Obj("Plane", piece.transform, 0, -0.5f, 0);
		GameObject puzzlePiece = Obj("PuzzlePiece", piece.transform, 0, 0, 0);
		puzzlePiece.AddComponent<BoxCollider>().isTrigger = true;
		puzzlePiece.AddComponent<PiecePuzzle>();

		// Camera zones at x 100 and 110, each a trigger tagged by its role.
		Box("CameraIn", "cameraIn", 100, 31, 1, 2, true);
		Box("CameraOut", "cameraOut", 110, 31, 1, 2, true);

		// ---- effects ----
		Obj("Background", null, 0, 10, 5).AddComponent<MeshRenderer>().gameObject.AddComponent<MoveOffset>();
		// FadeStart and FadeIn both cover the whole screen, one with FadeOut and one with FadeIn.
		Gui("FadeStart", null, 0.5f, 0.5f, 1, 1).gameObject.AddComponent<FadeOut>();
		Gui("FadeIn", null, 0.5f, 0.5f, 1, 1).gameObject.AddComponent<FadeIn>();
		Obj("FadeMesh", null, 0, 10, -10).AddComponent<MeshRenderer>().gameObject.AddComponent<FadeOutMesh>();
		// The GIF gets three blank frames.
		Gui("Gif", null, 0.9f, 0.1f, 0.05f, 0.05f).gameObject.AddComponent<GIF>().textures = Arts(3);
		Gui("Glow", null, 0.5f, 0.95f, 0.3f, 0.05f).gameObject.AddComponent<EfeitoMenu>();
	}
}
