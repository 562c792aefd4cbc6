using UnityEngine;

/// <summary>
/// Plays the game as a player would on a phone: from the main menu to stage 2, right into the exit
/// door, and on to stage 3, printing each step from the game's own state.
/// </summary>
public static class Program
{
	static string level = string.Empty;

	public static int Main()
	{
		GameCore core = Levels.Start();
		// A saved game in which stage 1 is done.
		core.UnlockStage(2);
		Application.LoadLevel("main_menu");
		Run(70);

		Step("start", Levels.Find<GUITexture>("StartGame"));
		Step("story", Levels.Find<GUITexture>("Story"));
		Run(80);
		Fases fases = Levels.Find<Fases>("MenuFases");
		Step("stage 2", fases.vetGui[2]);
		System.Console.WriteLine("  best time " + fases.time.text);
		Step("start stage", Levels.Find<GUITexture>("StartFase"));
		Run(5);

		Timer timer = Levels.Find<Timer>("TIMER");
		int finger = Input.AddTouch(Levels.ScreenOf(GameObject.Find("DirRight")));
		System.Console.WriteLine("walk right (HUD arrow)");
		DoorFinal door = Levels.Find<DoorFinal>("DoorFinal");
		for (int i = 0; i < 600 && door.score == 0; i++) Run(1);
		Input.EndTouch(finger);
		System.Console.WriteLine("  exit door at " + timer.text.text + ": score " + door.score + " s");
		Run(130);
		MenuLevelComplete complete = Levels.Find<MenuLevelComplete>("LevelCompleteMenu");
		Run(60);
		System.Console.WriteLine("level complete: " + complete.stars + " stars, best time " + core.tempo_fases[2] + " s (before: " + (core.oldStageTime == 9999 ? "none" : core.oldStageTime + " s") + ")");
		System.Console.WriteLine("  stages unlocked: " + Unlocked(core));
		Step("next", GameObject.Find("Next"));
		Run(5);
		return Application.loadedLevelName == "fase_3" && Debug.errors.Count == 0 ? 0 : 1;
	}

	static void Step(string what, GUITexture gui)
	{
		System.Console.WriteLine("tap " + what);
		Levels.Tap(gui);
		Run(1);
	}

	static void Step(string what, GameObject hud)
	{
		System.Console.WriteLine("tap " + what);
		Levels.Tap(hud);
		Run(1);
	}

	/// <summary>
	/// Runs frames, telling each level as it loads.
	/// </summary>
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) {
			Engine.RunFrame();
			if (Application.loadedLevelName != level) {
				level = Application.loadedLevelName;
				System.Console.WriteLine("level " + level + " loaded");
			}
		}
	}

	static string Unlocked(GameCore core)
	{
		string list = string.Empty;
		for (int i = 1; i < core.fases.Length; i++) {
			if (core.fases[i]) list += (list.Length > 0 ? ", " : string.Empty) + i;
		}
		return list;
	}
}
