/*
 * Tints the character to match CharacterControl.activeHologram: each hologram tag maps to a colour
 * with 0.8 alpha, and an empty or unknown tag gives white. ChangeColor applies the colour to this
 * renderer's emission and main colours and to one arm material, and for the pumpkin also to the
 * particle tint.
 */
using UnityEngine;

public class ColorCbot : MonoBehaviour
{
	public bool isPumpkin;
	
    Color green = new Color(0.0f, 1.0f, 0.0f, 0.8f);
	Color yellow = new Color(1.0f, 1.0f, 0.0f, 0.8f);
	Color blue = new Color(0.0f, 0.70f, 1.0f, 0.8f);
	Color red = new Color(1.0f, 0.0f, 0.0f, 0.8f);
	Color white = new Color(1.0f, 1.0f, 1.0f, 0.8f);
	
	public GameObject braco;
	
	public bool trocar;
	
	Color color;
	
	public CharacterControl scriptChar;
	
	public ParticleSystem particle;
	
	// Use this for initialization
	void Start () 
	{
		if(isPumpkin)
		{
			// The particle system is looked up only for the pumpkin, which is the only case where
			// ChangeColor uses it.
			if(GameObject.Find("player_emmiter") != null)
			{
				particle =  GameObject.Find("player_emmiter").GetComponent<ParticleSystem>();
			}
			else{
				Debug.LogError("nao encontrou player_emmiter");	
			}
		}
	}
	
	public void ChangeColor (){
		switch(scriptChar.activeHologram){
			case "":
			{
				color = white;
				break;
			}
			case "cubo_amarelo":
			{
				color = yellow;
				break;
			}
			case "cubo_azul":
			{
				color = blue;
				break;
			}
			case "cubo_verde":
			{
				color = green;
				break;
			}
			case "cubo_vermelho":
			{
				color = red;
				break;
			}
			default:
			{
				color = white;
				break;
			}
		}
		
		if(!isPumpkin)
		{
			trocar = false;
			//main
			renderer.material.SetColor ("_Emission", color);
			renderer.material.SetColor ("_MainColor", color);
			// The tinted arm material slot is 1 here but 0 for the pumpkin.
			braco.renderer.materials[1].color = color;
		}else{
			trocar = false;
			//main
			renderer.material.SetColor ("_Emission", color);
			renderer.material.SetColor ("_MainColor", color);
			//braco
			braco.renderer.materials[0].color = color;
			
			particle.renderer.material.SetColor ("_TintColor", color);
		}
	}
}
