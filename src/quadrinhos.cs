/*
 * Plays a slideshow of images with typed captions, as a comic, credits or instructions depending
 * on isQuadrinhos, isCredit and isQuadrinhos10. Each Update first sets the display and
 * transitionTime for the mode. It then checks for a double tap on guiTransp to leave early. After
 * that it moves between slides on a timer or a tap, fading the image out and back in through a
 * shared alpha, and types the caption one character at a time. When the last slide ends, it loads
 * the scene chosen by the mode, licensed and fromOptions.
 */
using UnityEngine;

public class quadrinhos : MonoBehaviour {
	public Texture2D[] imagesPT;
	public Texture2D[] imagesEG;
    /// <summary>
    /// slide runs up to imagesPT.Length-1 and also indexes imagesEG, phrasesPT and phrasesEN.
    /// </summary>
    private int slide;
	private float counter;
	/// <summary>
	/// fade lowers alpha until the texture swaps, then unfade raises it. Slide changes and typing
	/// wait while either is set.
	/// </summary>
	private bool fade;
	private bool unfade;
	
	private Color alpha;
	
	private bool terminou;
	
	public string[] phrasesPT;
	public string[] phrasesEN;	
	/// <summary>
	/// letra indexes the next caption character to type, and ultimoCounter holds counter at the
	/// last typed one.
	/// </summary>
	private int letra;
	
	public GameObject textObject;
	
	public float delayLetters;
	private float ultimoCounter;
	
	public int transitionTime;
	
	public GUITexture guiTransp;
	public TextMesh doubleTapText;
	public GUITexture guiCinematic;
	
	public GameCore core;
	/// <summary>
	/// Holds the time of the last tap, used to detect a second tap within 0.5 s.
	/// </summary>
	private float doubletest;
	
	public bool isQuadrinhos;
	public bool isCredit;
	public bool isQuadrinhos10;
	
	public AudioClip type;
	
	public AudioClip soundCredit;
	
	public string historia;
	public string instrucoes;
	
	public bool tocou;
	
    // Use this for initialization
    void Start() {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
		core.audio.Stop();
        slide = 0;
		fade = false;
		unfade = true;
		counter = 0f;
		// Alpha starts at zero with unfade set, so the first image fades in up to 0.5.
		alpha = new Color(0.5f,0.5f,0.5f,0);
		terminou = false;
		letra = 0;
		ultimoCounter=0;
		if(core.isPortuguese){	
			if(isQuadrinhos){
				doubleTapText.text=historia;
				core.audio.Stop();
			}else{
				doubleTapText.text=instrucoes;
			}
			guiTexture.texture = imagesPT[0];			
		}else{
			core.audio.Stop();
			doubleTapText.text="Double tap to skip";
			guiTexture.texture = imagesEG[0];
		}
		
		if(core != null && !core.music){
			audio.Stop();
		}
    }

    // Update is called once per frame
    void Update() {		
		// Music volume rises 0.01 per frame while music is on, so going from 0 to 1 takes about
		// 100 frames.
		if(audio.volume < 1 && core.music){
			audio.volume += 0.01f;
		}		
		
		if(isQuadrinhos || isQuadrinhos10){
			guiCinematic.enabled=true;
			transitionTime=14;
		}else if(isCredit){
			// Credits never advance by tap, because tocou is cleared here and the tap check below
			// excludes isCredit.
			tocou=false;
			if(slide < 5 || slide == 8){
				guiCinematic.enabled=false;
				doubleTapText.renderer.enabled=false;
			}else if(slide == 5){
				// The theme starts once, when slide 5 begins.
				if(audio.clip != soundCredit){
					audio.clip=soundCredit;
					audio.loop = false;
					audio.Play();
				}
			}else{
				guiCinematic.enabled=true;
				transitionTime=14;
			}	
		}else{
			// In the remaining mode, slide 0 hides the overlay and skip text, and later slides
			// show them for 10 seconds each.
			if(slide < 1){
				guiCinematic.enabled=false;
				doubleTapText.renderer.enabled=false;
			}else{
				guiCinematic.enabled=true;
				doubleTapText.renderer.enabled=true;
				transitionTime=10;
			}			
		}
		
		
		//DOUBLE TAP
		int touchCount = Input.touchCount;
		
		if( touchCount > 0 ){
			// Only the last touch in the list is checked.
			Touch touch = Input.GetTouch(touchCount - 1);
			if(guiTransp.HitTest(touch.position) && touch.phase == TouchPhase.Began && !isCredit){
				tocou = true;
                core.touchSound();
				// Taps at 3.0 s and 3.4 s count as a double tap because 3.5 > 3.4. A second tap at
				// 3.6 s would instead only record its time.
				if(doubletest+0.5f > Time.time){                    
					if(isQuadrinhos || isCredit){
						core.LoadSemTocar();
						audio.volume=0;
						if(core.licensed){
							Application.LoadLevel("main_menu");
						}else{
							Application.LoadLevel("license_test");
						}
					}else if(isQuadrinhos10){
						core.LoadSemTocar();
						if(core.licensed){
							Application.LoadLevel("fase_11");
						}else{
							Application.LoadLevel("license_test");
						}
					}else{
						// The instructions lead back to the menu when opened there, else to stage 1.
						core.LoadSemTocar();
						Application.LoadLevel(core.fromOptions ? "main_menu" : "fase_1");
					}
				}else{                    
					doubletest=Time.time;
				}
			}
		}				
		
		//PASSA CENAS
		counter += Time.deltaTime;
		
		if(!terminou){					
			if(!(fade || unfade)){			
				// A tap skips the wait, but this branch never moves past the last slide.
				if(tocou || counter > transitionTime){
					if(slide < imagesPT.Length-1){  
						tocou=false;
						counter=0;
						slide++;
						fade = true;
						letra = 0;
						textObject.guiText.text = string.Empty;
						ultimoCounter=0;
					}
				}
				
				// On the last slide the scene is loaded, and terminou stops all slide work in the
				// frames before the level changes.
				if((slide == imagesPT.Length-1 && counter > transitionTime) || (slide == imagesPT.Length-1 && tocou)){
					terminou = true;
					core.LoadSemTocar();
					if(isQuadrinhos || isCredit){
						core.LoadSemTocar();
						if(core.licensed){
							Application.LoadLevel("main_menu");
						}else{
							Application.LoadLevel("license_test");
						}
					}else if(isQuadrinhos10){
						if(core.licensed){
							Application.LoadLevel("fase_11");
						}else{
							Application.LoadLevel("license_test");
						}
					}else{
						Application.LoadLevel(core.fromOptions ? "main_menu" : "fase_1");
					}
				}else if(counter > transitionTime && slide > 0 && slide <=imagesPT.Length-1){
					counter = 0;
					slide--;
					fade = true;
					letra = 0;
					textObject.guiText.text = string.Empty;
					ultimoCounter=0;
				}
				
				if(!core.isPortuguese){		
					// A character is typed once at least delayLetters has passed since the
					// previous one. counter restarts at 0 on each slide change. For example, a
					// delayLetters of 0.05 gives about 20 characters a second.
					if(counter > 0.01 && (letra < phrasesEN[slide].Length) && (counter - ultimoCounter) > delayLetters){
						if(!phrasesEN[slide][letra].Equals('#')){
							textObject.guiText.text += phrasesEN[slide][letra];
						}else{
							textObject.guiText.text += "\n";
						}
						letra++;
						// The type sound plays on every second character, but not for a caption
						// that is a single space.
						if(phrasesEN[slide]!=" " && core != null && core.sound && letra % 2 == 0){
							audio.PlayOneShot(type);
						}	
						ultimoCounter = counter;					
					}
				}
				else{
					if(counter > 0.01 && (letra < phrasesPT[slide].Length) && (counter - ultimoCounter) > delayLetters){
						if(!phrasesPT[slide][letra].Equals('#')){
							textObject.guiText.text += phrasesPT[slide][letra];
						}else{
							textObject.guiText.text += "\n";
						}
						letra++;
						if(phrasesPT[slide]!=" " && core != null && core.sound && letra % 2 == 0){
							audio.PlayOneShot(type);
						}
						ultimoCounter = counter;
					}
				}
			}
			
			if(fade){
				// Alpha falls by 0.01 a frame, so it drops from 0.5 to below 0.01 in about 50
				// frames. Only then is the new slide's texture set, before it fades back in.
				alpha.a -= 0.01f;
				guiTexture.color = alpha;
				
				if(alpha.a < 0.01f){						
					fade = false;							
					if(core.isPortuguese){
						guiTexture.texture = imagesPT[slide];
					}else{
						guiTexture.texture = imagesEG[slide];
					}
					unfade = true;
				}
			}
			
			if(unfade){					
				alpha.a += 0.01f;
				guiTexture.color = alpha;
								
				// unfade stops at 0.5, the level the next fade starts from.
				if(alpha.a >= 0.5f){
					unfade = false;
				}
			}
		}
		// tocou is cleared every frame, so a tap counts only in the frame it lands.
		tocou=false;
	}
}
