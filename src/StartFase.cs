/*
 * Shows the start button only while Fases has a stage selected, and loads that stage on the first
 * frame of the latest touch. Stage 1 goes through help_new with GameCore audio muted. Stage 11
 * loads quadrinhos10 when licensed is set and license_test otherwise. Every other stage loads the
 * scene named fase_ plus its number.
 */
using UnityEngine;

public class StartFase : MonoBehaviour {
	
	public Fases scriptFases;
	
	private GameCore core;
	
	private string fase;
	
	public Texture2D startActive;
	
	void Start () {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
	}
	
	void Update () {
		if(scriptFases.stageSelected > 0){
			gameObject.active = true;
			guiTexture.enabled = true;
		}
		else{
			guiTexture.enabled = false;
		}
		
		if(scriptFases.podeClicar){
			if(Input.touchCount > 0){
				Touch t = Input.GetTouch(Input.touchCount - 1);
				if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && scriptFases.stageSelected > 0){
					core.touchSound();
					fase = "fase_" + scriptFases.stageSelected;
                    switch(fase){
					  case "fase_1":
                        core.audio.volume = 0f;
						core.LoadSemTocar();
                        // Unlike the help button in OpenHQ, this clears fromOptions.
                        core.fromOptions = false;
						Application.LoadLevel("help_new");
						break;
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
						// Regular stages call LoadImageEnd instead of LoadSemTocar.
						core.LoadImageEnd();
						Application.LoadLevel(fase);
						break;
					}
				}
			}
		}
	}
}
