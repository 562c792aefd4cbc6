using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives a game built by the example's level builders, as a player would.
/// </summary>
public static class Play
{
	/// <summary>
	/// A new game loaded straight into a stage.
	/// </summary>
	public static GameCore Stage(int number)
	{
		GameCore core = Levels.Start();
		Load("fase_" + number);
		return core;
	}

	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Engine.RunFrames(2);
	}

	/// <summary>
	/// Holds the HUD's right arrow until the exit door scores the run.
	/// </summary>
	public static DoorFinal WalkToExit()
	{
		DoorFinal door = Levels.Find<DoorFinal>("DoorFinal");
		int finger = Input.AddTouch(Levels.ScreenOf(GameObject.Find("DirRight")));
		for (int i = 0; i < 600 && door.score == 0; i++) Engine.RunFrame();
		Input.EndTouch(finger);
		Engine.RunFrame();
		return door;
	}
}
