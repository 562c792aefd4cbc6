/*
 * Checks the full-screen slide shows (story comics, credits and instructions), the social screen
 * and the Facebook id registration. The slide tests load a level, or build a quadrinhos with
 * Levels.Slides, then step time and assert on textures, alpha, captions and audio. The social
 * screen is put together by hand from Levels helpers. The id test runs SendFBId's coroutine
 * against a local SendFBIdServer reached through WWW_BASE_URL, then against a free port with
 * nothing listening.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	[Fact]
	public void StoryComicsTypeFadeAndDoubleTapSkips()
	{
		Levels.Start();
		Play.Load("comics_first");
		quadrinhos q = Levels.Find<quadrinhos>("Quadrinhos");
		Engine.RunSeconds(0.5f);
		Assert.Same(q.imagesEG[0], q.guiTexture.texture);
		// Half a second in, the first slide is fading in, with alpha between 0.2 and 0.4.
		Assert.InRange(q.guiTexture.color.a, 0.2f, 0.4f);
		Assert.Equal("Double tap to skip", q.doubleTapText.text);
		Assert.True(q.guiCinematic.enabled);
		GUIText caption = q.textObject.guiText;
		// Frames run until the caption starts, at most 120; by then the slide's alpha is close to
		// 0.5.
		for (int i = 0; i < 120 && caption.text.Length == 0; i++) Engine.RunFrame();
		Assert.InRange(q.guiTexture.color.a, 0.5f, 0.52f);
		Engine.RunSeconds(0.5f);
		// The caption types out gradually: "Slide" after 0.5 s more, and both lines after a
		// further 1.5 s.
		Assert.Equal("Slide", caption.text);
		Engine.RunSeconds(1.5f);
		Assert.Equal("Slide 1\n...", caption.text);
		// The typing sound has played five times by this point.
		Assert.Equal(5, q.audio.played.FindAll(c => c == q.type).Count);

		// Story slides last 14 s, then fade out, swap and fade in.
		Engine.RunSeconds(11.35f);
		Assert.Same(q.imagesEG[0], q.guiTexture.texture);
		Engine.RunSeconds(0.5f);
		Assert.Equal(string.Empty, caption.text);
		Assert.True(q.guiTexture.color.a < 0.5f);
		Engine.RunSeconds(1.5f);
		Assert.Same(q.imagesEG[1], q.guiTexture.texture);

		// One tap moves on; a second within 0.5 s skips behind the refused licence.
		Engine.RunSeconds(1);
		Levels.Tap(q.guiTransp);
		Assert.Equal(string.Empty, caption.text);
		Assert.Equal("comics_first", Application.loadedLevelName);
		Levels.Tap(q.guiTransp);
		Assert.Equal("license_test", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SlidesEndByKindAndLanguage()
	{
		// Portuguese story and comics before stage 11 end on the last slide behind the licence.
		foreach (string level in new[] { "comics_30", "comics_10" }) {
			// Each pass starts a new game set to Portuguese, so the slides come from imagesPT.
			Levels.Start().isPortuguese = true;
			Play.Load(level);
			quadrinhos q = Levels.Find<quadrinhos>("Quadrinhos");
			Engine.RunSeconds(1);
			Assert.Same(q.imagesPT[0], q.guiTexture.texture);
			// The bottom text is the instructions for comics_10 and the story for comics_30.
			Assert.Equal(level == "comics_10" ? q.instrucoes : q.historia, q.doubleTapText.text);
			// 33 s in, the third and last slide shows. 11 s more passes it and loads license_test.
			Engine.RunSeconds(32);
			Assert.Same(q.imagesPT[2], q.guiTexture.texture);
			Assert.Equal("Quadro 3\n...", q.textObject.guiText.text);
			Assert.Equal(level, Application.loadedLevelName);
			Engine.RunSeconds(11);
			Assert.Equal("license_test", Application.loadedLevelName);
		}

		// Credits, which no level loads: taps are ignored, the cinematic bar shows from slide 6,
		// the credit theme starts once at 5.
		Levels.Start();
		// Seven slides are built directly and switched to credits before any frame runs.
		quadrinhos c = Levels.Slides(7);
		c.isCredit = true;
		c.transitionTime = 2;
		Engine.RunSeconds(1.5f);
		// Two quick taps leave the credits on the first slide, with no cinematic bar or tap text.
		Levels.Tap(c.guiTransp);
		Levels.Tap(c.guiTransp);
		Assert.Same(c.imagesEG[0], c.guiTexture.texture);
		Assert.False(c.guiCinematic.enabled);
		Assert.False(c.doubleTapText.renderer.enabled);
		// Frames run until the credit theme is the clip, capped at 3000.
		for (int i = 0; i < 3000 && c.audio.clip != c.soundCredit; i++) Engine.RunFrame();
		Engine.RunSeconds(1.7f);
		Assert.Same(c.imagesEG[5], c.guiTexture.texture);
		Assert.True(c.audio.isPlaying);
		// The theme plays unlooped and has been counted once after 5 s more. By then the bar shows
		// and slides last 14 s.
		Assert.False(c.audio.loop);
		Engine.RunSeconds(5);
		Assert.Single(c.audio.played.FindAll(clip => clip == c.soundCredit));
		Assert.True(c.guiCinematic.enabled);
		Assert.Equal(14, c.transitionTime);
		Engine.RunSeconds(30);
		Assert.Equal("license_test", Application.loadedLevelName);

		// Instructions: the first slide hides the tap text, a tap moves on, later slides last 10 s.
		Levels.Start();
		Play.Load("help_new");
		quadrinhos h = Levels.Find<quadrinhos>("Quadrinhos");
		Engine.RunSeconds(1.5f);
		// The first help slide hides the tap text. After a tap, the second slide shows it and
		// slide time becomes 10 s.
		Assert.False(h.doubleTapText.renderer.enabled);
		Levels.Tap(h.guiTransp);
		Engine.RunSeconds(2);
		Assert.Same(h.imagesEG[1], h.guiTexture.texture);
		Assert.True(h.doubleTapText.renderer.enabled);
		Assert.Equal(10, h.transitionTime);
		Engine.RunSeconds(9);
		Assert.Same(h.imagesEG[2], h.guiTexture.texture);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SocialScreenHighlightsOpensThePageAndStays()
	{
		Solvovex s = Social(false);
		GameObject page = s.goToFacebook.gameObject, stay = s.stayOnSite.gameObject;
		// A finger on the page button lights it and opens the page once, with a click.
		int finger = Input.AddTouch(Levels.ScreenOf(page));
		Engine.RunFrames(3);
		Assert.Same(page, s.touchedObject);
		// A lit button has the touched channel at 0.7 and an unlit one sits at 0.5, as the checks
		// below read.
		Assert.Equal(0.7f, page.renderer.material.color.r);
		Assert.Equal("http://social.example/gameapp", Application.openedURL);
		Assert.Single(Levels.Core().audio.played);
		// Slid onto the other button, it moves the light and loads nothing; off both, none is lit.
		Input.MoveTouch(finger, Levels.ScreenOf(stay));
		Engine.RunFrame();
		Assert.Equal(0.5f, page.renderer.material.color.g);
		Assert.Equal(0.7f, stay.renderer.material.color.b);
		Input.MoveTouch(finger, new Vector2(0, 0));
		Engine.RunFrame();
		Assert.Null(s.touchedObject);
		Assert.Equal(0.5f, stay.renderer.material.color.r);
		Input.EndTouch(finger);
		Engine.RunFrame();
		// Lifting the finger after leaving both buttons loads nothing.
		Assert.Equal(string.Empty, Application.loadedLevelName);

		// A plain tap on stay, with no comics seen, leads to the first comics.
		Levels.Tap(stay);
		Engine.RunFrame();
		Assert.Equal("comics_first", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SocialScreenInPortugueseStaysToTheMenuOnceComicsWereSeen()
	{
		Solvovex s = Social(true);
		// Marking the first comics as seen sends stay to main_menu. The frame lets the Portuguese
		// textures apply.
		Levels.Core().comicsViewed[0] = true;
		Engine.RunFrame();
		Assert.Same(s.stayOnSitePt, s.stayOnSite.material.mainTexture);
		Assert.Same(s.goToFacebookPt, s.goToFacebook.material.mainTexture);
		Levels.Tap(s.stayOnSite.gameObject);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Null(Application.openedURL);
	}

	/// <summary>
	/// The social screen, which no level loads.
	/// </summary>
	static Solvovex Social(bool portuguese)
	{
		Levels.Start().isPortuguese = portuguese;
		// Solvovex sits on a root object with its own HUD camera and two buttons 8 units apart.
		// Its Portuguese textures are blank art from Levels.Art.
		Transform hud = Levels.Obj("Solvovex", null, 0, 0, 0).transform;
		Solvovex s = hud.gameObject.AddComponent<Solvovex>();
		s.cameraHud = Levels.HudCamera(hud);
		s.goToFacebook = (MeshRenderer)Levels.Button("GoToFacebook", hud, -4, 0, 10).renderer;
		s.stayOnSite = (MeshRenderer)Levels.Button("StayOnSite", hud, 4, 0, 10).renderer;
		s.goToFacebookPt = Levels.Art();
		s.stayOnSitePt = Levels.Art();
		return s;
	}

	[Fact]
	public void SocialIdIsAvailableOnceAndNotWithoutServer()
	{
		using (SendFBIdServer server = new SendFBIdServer()) {
			// WWW_BASE_URL makes WWW post to the local server, keeping the game's path.
			System.Environment.SetEnvironmentVariable("WWW_BASE_URL", server.baseUrl);
			SendFBId first = Registration();
			Send(first, "1001");
			Assert.True(first.avaliable_id);
			// The server answers AVALIABLE for an id it has not seen and ALREADY_EXIST when the
			// same server sees it again.
			Assert.Equal("{AVALIABLE}", first.avaliable_id_txt);

			SendFBId again = Registration();
			Send(again, "1001");
			Assert.False(again.avaliable_id);
			Assert.Equal("{ALREADY_EXIST}", again.avaliable_id_txt);
		}

		// Nothing listens on a free port, so the request fails. avaliable_id stays false, the
		// answer text stays null and nothing is logged as an error.
		System.Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:" + SendFBIdServer.FreePort());
		SendFBId down = Registration();
		Send(down, "1002");
		Assert.False(down.avaliable_id);
		Assert.Null(down.avaliable_id_txt);
		Assert.Empty(Debug.errors);
	}

	static SendFBId Registration()
	{
		Levels.Start();
		// A GUI object carrying SendFBId and a label for its text; one frame lets it start.
		SendFBId s = Levels.Gui("SendFBId", null, 0.5f, 0.5f, 0.2f, 0.1f).gameObject.AddComponent<SendFBId>();
		s.text = Levels.Label("FBText", null, 0.5f, 0.3f);
		Engine.RunFrame();
		return s;
	}

	/// <summary>
	/// Runs Send_FBId as the game's coroutine, with frames going on while the request is out.
	/// </summary>
	static void Send(SendFBId s, string id)
	{
		bool done = false;
		s.StartCoroutine(Then(s.Send_FBId(id), () => done = true));
		// Up to 300 frames, each followed by a 10 ms sleep, give the request about 3 s of wall
		// time plus the frames' own time.
		for (int frames = 0; frames < 300 && !done; frames++) {
			Engine.RunFrame();
			System.Threading.Thread.Sleep(10);
		}
		Assert.True(done);
	}

	/// <summary>
	/// Passes on each value the routine yields so the coroutine runner waits on it, and calls done
	/// only after the routine ends.
	/// </summary>
	static IEnumerator Then(IEnumerator routine, System.Action done)
	{
		while (routine.MoveNext()) yield return routine.Current;
		done();
	}
}
