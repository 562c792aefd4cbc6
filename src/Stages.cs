/*
 * Stage-select grid with paging. Start styles each stage renderer from GameCore progress: a locked
 * offset when fases is false, otherwise the matching text, plus a three-star offset when
 * estrelas_fases is 3. Up and Down set a target z, and Update eases stagesAndTexts toward it. The
 * arrows hide at pages 1 and 5.
 */
using UnityEngine;

public class Stages : MonoBehaviour {
	
	public int pageStages = 1;
	public Renderer[] stages = new Renderer[30];

	public float startPosZ, endPosZ;
	public float newPosZ;
	public bool moveStages;
	public bool up, down;
	private Vector3 velocity;
	
	public MeshRenderer[] texts;
	
	private GameCore core;
	private bool firstStageUnlocked;
	
	public Transform stagesAndTexts;
	public GameObject arrowUp;
	public GameObject arrowDown;
	
	public GUIText text;
	
	void Start () {
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		// The down arrow starts hidden unless goToCallFriends is set.
		if(!core.goToCallFriends){
			arrowDown.collider.enabled = arrowDown.renderer.enabled = false;
		}
		
		Functions.changeRGB(stages[0].gameObject,1f);
		
		// fases and estrelas_fases are read from index 1, so stages[0] pairs with entry 1.
		int i = 1;
		foreach(Renderer mesh in stages){
			if(!core.fases[i]){
				Functions.changeTextureOffset(mesh, new Vector2(0.25f,0f));
			}
			else{
				if(core.estrelas_fases[i] == 3){
					Functions.changeTextureOffset(mesh, new Vector2(0.125f,0f));
				}
				texts[i].enabled = true;
			}
			i++;
		}
	}	
	
	void Update () {
		if(moveStages){
			if(up){
				newPosZ = Mathf.SmoothDamp(stagesAndTexts.localPosition.z, endPosZ, ref velocity.z, 0.2f);
				stagesAndTexts.localPosition = new Vector3(0,0,newPosZ);
				// SmoothDamp only approaches the target, so movement stops once it is within 0.01.
				if(stagesAndTexts.localPosition.z >= (endPosZ - 0.01f)){
					up = false;
					moveStages = false;
				}
			}
			else if (down){
				newPosZ = Mathf.SmoothDamp(stagesAndTexts.localPosition.z, endPosZ, ref velocity.z, 0.2f);
				stagesAndTexts.localPosition = new Vector3(0,0,newPosZ);
				if(stagesAndTexts.localPosition.z <= (endPosZ + 0.01f)){
					down = false;
					moveStages = false;
				}
			}
		}
	}
	
	public void Up(){
		startPosZ = stagesAndTexts.localPosition.z;
		// Page p sits at z (p-1)*10. For example, Up from page 1 targets 10 and moves to page 2,
		// and Down from page 2 targets 2*10-20 = 0 and moves back to page 1.
		endPosZ = pageStages * 10;
		moveStages = true;
		up = true;
		pageStages++;
		if(pageStages == 5){
			arrowUp.collider.enabled = arrowUp.renderer.enabled = false;
		}
		if(pageStages == 2){
			arrowDown.collider.enabled = arrowDown.renderer.enabled = true;
		}
	}
	
	public void Down(){
		startPosZ = stagesAndTexts.localPosition.z;
		endPosZ = pageStages * 10 - 20;
		moveStages = true;
		down = true;
		pageStages--;
		if(pageStages == 1){
			arrowDown.collider.enabled = arrowDown.renderer.enabled = false;
		}
		if(pageStages == 4){
			arrowUp.collider.enabled = arrowUp.renderer.enabled = true;
		}
	}
	
	public void RefreshStages(){
		// Clears the offset of each unlocked stage, so stages unlocked since Start lose the locked
		// look, along with any star offset.
		for(int i = 1; i <= stages.Length; i++){
			if(core.fases[i]){
				Functions.changeTextureOffset(stages[i-1], new Vector2(0f,0f));
			}
		}
	}
}
