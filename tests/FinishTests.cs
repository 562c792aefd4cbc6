/*
 * Plays stage 2 to the exit door and checks several results: the score, the saved time and stars,
 * and that stage 3 unlocks. It also checks when the level-complete screen and its stars appear,
 * that a slower rerun keeps the better record, and that a new GameCore reads that record back.
 */
using UnityEngine;
using Xunit;

public class FinishTests
{
	[Fact]
	public void FinishingStage2ScoresUnlocksKeepsAndShowsTheScreen()
	{
		GameCore core = Play.Stage(2);
		Engine.RunSeconds(1.5f);
		Timer timer = Levels.Find<Timer>("TIMER");
		DoorFinal door = Play.WalkToExit();
		// The door's score is the stage timer's whole seconds; here, 1.5 s of waiting plus the
		// walk comes to 3.
		Assert.Equal((int)Mathf.Floor(timer.counter), door.score);
		Assert.Equal(3, door.score);
		Engine.RunFrames(2);
		Assert.Equal(3, core.tempo_fases[2]);
		Assert.Equal(3, core.estrelas_fases[2]);
		Assert.True(core.fases[3]);

		GameObject menu = GameObject.Find("LevelCompleteMenu");
		// The menu is still absent 1.8 s after the finish and present 0.3 s later, so it appears
		// between about 1.8 and 2.1 s.
		Engine.RunSeconds(1.8f);
		Assert.False(GameObject.Find("LevelCompleteMenu"));
		Engine.RunSeconds(0.3f);
		menu = GameObject.Find("LevelCompleteMenu");
		Assert.Equal(3, menu.GetComponent<MenuLevelComplete>().stars);
		Engine.RunSeconds(0.4f);
		Assert.Equal(1, Stars());
		Engine.RunSeconds(0.7f);
		Assert.Equal(3, Stars());

		// A slower second run keeps the better time and its stars.
		Play.Load("fase_2");
		Engine.RunSeconds(31);
		door = Play.WalkToExit();
		Engine.RunSeconds(2.2f);
		Assert.Equal(2, Levels.Find<MenuLevelComplete>("LevelCompleteMenu").stars);
		Assert.Equal(3, core.tempo_fases[2]);
		Assert.Equal(3, core.estrelas_fases[2]);

		// A new GameCore loads what was saved.
		Object.Destroy(core.gameObject);
		Engine.RunFrame();
		GameCore loaded = Levels.Core();
		Engine.RunFrame();
		Assert.Equal(3, loaded.tempo_fases[2]);
		Assert.Equal(3, loaded.estrelas_fases[2]);
		Assert.True(loaded.fases[3]);
		Assert.False(loaded.fases[4]);
	}

	/// <summary>
	/// Counts star objects by their clone name across Engine.Objects.
	/// </summary>
	static int Stars()
	{
		int count = 0;
		foreach (GameObject go in Engine.Objects()) {
			if (go.name == "Star(Clone)") count++;
		}
		return count;
	}
}
