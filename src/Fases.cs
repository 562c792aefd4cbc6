using UnityEngine;

/// <summary>
/// Stage select. One tap on an unlocked stage selects it and shows its best time and stars; a
/// second tap on the same stage within 0.3 s loads it. The arrows show the next or previous ten.
/// </summary>
public class Fases : MonoBehaviour{

public GameObject arrowDown; //referencia da seta de baixo das fases!
public GameObject arrowUp; //;referencia da seta de cima das fases!
private GameCore core;

public bool podeClicar;
public GUITexture[] vetGui; //vetor de guitexture (gui das fases / mesmas com as estrelas e o cadeado -//Referencia dos GUITextures dos botões - voltar nas fases

//referencia para imagem do cadeado
public Texture2D textureLocked;

//referencias para as texturas de acordo com a quantidade de estrelas ganhas 
public Texture2D[] textureStars;

//referencia para o objeto de selecao - 
public GameObject selectedButton;

//referencias que indicarão qual fase esta selecionada no momento!
public int stageSelected; //variavel de controle (primeiro digito da fase);

public GUIText time;
public GUITexture stars;

//ferramentas para conversao de tempo
public float minutes; //referencia do tempo convertido
public float seconds; //referencia do tempo convertido

public GUIText txt; //referencia usada para puxar nosso layout de threespace
public GameObject startFases; //referencia para o gameobject que possui o script que faz nossa area de toque na tela - inicia o recorte nas fases

public int lista = 1;
private float lastClick;
private int stageClicked;
private bool doubleClick;
	
// Use this for initialization
void Start () {
	if (GameObject.Find("GameCore") != null) {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
	}
	
	// Locking starts at index 2, so stage 1 is never shown locked. Index 0 is not treated as a
	// stage here or in Update.
	for (int i=2; i<vetGui.Length; i++) {
		if (!core.fases[i]) {
			vetGui[i].texture = textureLocked;
		}
	}
}

// Update is called once per frame
void Update () {
		
	int cadTouchs = Input.touchCount; //percorrer toda a variavel de controle das touchs na tela
		
	if(cadTouchs>0) { //quando houver pelomenos uma touch na tela 
			
		// Only the most recent touch is examined each frame.
		Touch toque = Input.GetTouch(cadTouchs-1); //pega a touch
			
		for(int k=1; k<vetGui.Length; k++) {
			if( vetGui[k].HitTest(toque.position) && toque.phase == TouchPhase.Began && podeClicar) { //se nossa fase fora tocada
				core.touchSound();
				// A locked stage still plays the touch sound but does not change the selection.
				if (core.fases[k]) {
					stageSelected = k; //passa a variavel as unidades das fases (ex: 2 ou 3!)
					// A double tap needs both taps on the same unlocked stage within 0.3 s of game
					// time.
					if(Time.time-lastClick < 0.3 && stageClicked == stageSelected) {
						doubleClick = true;
					}
					selectedButton.transform.position = new Vector3(vetGui[k].transform.position.x, vetGui[k].transform.position.y, selectedButton.transform.position.z); //coloca o icone de selecao sobre a fase desejada!
					// The stored star count indexes textureStars directly, so it must lie within
					// that array.
					stars.texture = textureStars[core.estrelas_fases[k]];
													
					// 9999 marks a stage with no recorded time, which is shown as --:--.
					if (core.tempo_fases[k] != 9999f) {
						// Seconds become mm:ss, with whole hours dropped by %3600. For example,
						// 125 shows 02:05.
						minutes = (core.tempo_fases[k]%3600)/60;
						seconds = (core.tempo_fases[k]%3600)%60;
						
						if (Mathf.Floor(minutes) > 9) {
							time.text = ""+ Mathf.Floor(minutes);
						}
						else {
							time.text = ("0"+ Mathf.Floor(minutes));
						}
					
						if (Mathf.Floor(seconds) > 9) {
							time.text+=(":"+ Mathf.Floor(seconds));
						}
						else {
							time.text+=(":0"+ Mathf.Floor(seconds));
						}
					}
					else {
						time.text = "--:--";
					}
				}
				// These update on every tap, locked or not. A locked tap leaves stageClicked on
				// the last selected stage.
				lastClick = Time.time;
				stageClicked = stageSelected;
			}
		}
		
		// The arrows page through the three groups of ten stages: only lista's group stays active.
		if(toque.phase == TouchPhase.Began && podeClicar) {
			int pagina = lista;
			if(arrowDown.guiTexture.HitTest(toque.position) && lista < 3) pagina = lista+1;
			if(arrowUp.guiTexture.HitTest(toque.position) && lista > 1) pagina = lista-1;
			if(pagina != lista) {
				lista = pagina;
				for(int k=1; k<vetGui.Length; k++) {
					vetGui[k].gameObject.active = (k-1)/10+1 == lista;
				}
			}
		}
	}

	if(doubleClick) {
		string fase = "fase_"+stageSelected;
		switch(fase) {
			// Stage 1 mutes core audio and opens "help_new" instead of a "fase_" scene.
			case "fase_1":
				core.audio.volume = 0;
			
				core.LoadSemTocar();
				core.fromOptions = false;
				Application.LoadLevel("help_new");
				break;
			// Stage 11 needs core.licensed, as on StartFase's button.
			case "fase_11":
				if(core.licensed){
					core.LoadSemTocar();
					Application.LoadLevel("quadrinhos10");
				}
				else{
					Application.LoadLevel("license_test");
				}
				break;
			default:
				// Next scene will show load image
				core.LoadImageEnd();
	            Application.LoadLevel(fase);
				break;
		}
		doubleClick = false;
	}
}
}
