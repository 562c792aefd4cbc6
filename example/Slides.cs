using UnityEngine;

/// <summary>
/// The slide levels: the story comics ("quadrinhos", "comics_first", "comics_30", "comics_45"),
/// the comics before stage 11 ("comics_10", "quadrinhos10") and the instructions ("help_new").
/// </summary>
public static partial class Levels
{
	public static void Slides(string level)
	{
		quadrinhos q = Slides(3);
		q.isQuadrinhos10 = level == "comics_10" || level == "quadrinhos10";
		q.isQuadrinhos = !q.isQuadrinhos10 && level != "help_new";
	}

	/// <summary>
	/// The slide show and what it is handed: blank slides with short placeholder captions in both
	/// languages, its text objects, the layers over the slides, its music and the typing click.
	/// </summary>
	public static quadrinhos Slides(int count)
	{
		Core();
		GameObject go = Gui("Quadrinhos", null, 0.5f, 0.5f, 1, 1).gameObject;
		AudioSource music = go.AddComponent<AudioSource>();
		music.clip = Clip("comics music");
		music.volume = 0;
		music.Play();
		quadrinhos q = go.AddComponent<quadrinhos>();
		q.imagesPT = Arts(count);
		q.imagesEG = Arts(count);
		q.phrasesPT = new string[count];
		q.phrasesEN = new string[count];
		for (int i = 0; i < count; i++) {
			q.phrasesPT[i] = "Quadro " + (i + 1) + "#...";
			q.phrasesEN[i] = "Slide " + (i + 1) + "#...";
		}
		q.textObject = Label("Caption", null, 0.5f, 0.1f).gameObject;
		q.delayLetters = 0.1f;
		q.transitionTime = 12;
		q.guiTransp = Gui("GuiTransp", null, 0.5f, 0.5f, 1, 1);
		q.doubleTapText = Text("DoubleTap", null, 0, -5);
		q.guiCinematic = Gui("GuiCinematic", null, 0.5f, 0.1f, 1, 0.2f);
		q.type = Clip("type");
		q.soundCredit = Clip("credits music");
		q.historia = "Toque duas vezes para pular a história";
		q.instrucoes = "Toque duas vezes para pular a ajuda";
		return q;
	}
}
