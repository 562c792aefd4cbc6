/*
 * Runs the character picker in the main menu. index points into characters and equals the
 * character id stored in core.selectedChar, so the array order must match ids 0, 1 and 2. Start
 * begins on the current selection. CheckSelectedCharacter shows that character, sets the preview
 * offsets, the button label and state and the arrow colliders. Next and Previous move the index
 * and call it again. SelectCharacter commits an unlocked choice; for character 1 while still
 * locked it opens the MainMenu purchase instead.
 */
using UnityEngine;

public class CharacterSelect : MonoBehaviour
{
	public GameObject[] characters;
	public int index;
	
	private GameCore core;
	
	public GameObject selectCharacterButton, labelSelect, rightArrow, leftArrow;
	public MeshRenderer imageLeft, imageRight;
	
	public MainMenu scripMainMenu;
	
	private TextMesh labelSelectText;
	
	// Use this for initialization
	void Start () 
	{
		if(GameObject.Find ("GameCore") != null)
		{
			core = GameObject.Find ("GameCore").GetComponent<GameCore>();
		}
		
		index = core.selectedChar;
		
		// The button and label start dimmed and unclickable; CheckSelectedCharacter enables them
		// only when the choice can be selected or bought.
		Functions.changeOpacity(selectCharacterButton, 0.5f);
		Functions.changeOpacity(labelSelect, 0.5f);
		selectCharacterButton.collider.enabled = false;
		labelSelectText = labelSelect.GetComponent<TextMesh>();
		
		CheckSelectedCharacter();
	}
	
	public void CheckSelectedCharacter()
	{
		// Only the character at index is active; all the others are deactivated.
		for(int i = 0; i < characters.Length;i++)
		{
			if(i == index)
			{
				characters[i].SetActiveRecursively(true);
			}
			else
			{
				characters[i].SetActiveRecursively(false);
			}
		}
		
		switch(index)
		{
			case 0:
			{
				Functions.changeTextureOffset(imageLeft, new Vector2(-1, 0));
				Functions.changeTextureOffset(imageRight, new Vector2(0, 0));
				VerifySelection();
				break;
			}
			case 1:
			{
				Functions.changeTextureOffset(imageLeft, new Vector2(0.125f, 0));
				Functions.changeTextureOffset(imageRight, new Vector2(0.25f, 0));
				// Character 1 stays locked until core.unlockedAll. Its button shows the purchase
				// label and is enabled, so pressing it reaches UnlockChar through SelectCharacter.
				if(core.unlockedAll == false)
				{
					if(core.isPortuguese == true)
					{
						labelSelectText.text = "comprar";
					}else{
						labelSelectText.text = "buy";
					}
					
					Functions.changeOpacity(selectCharacterButton, 1f);
					Functions.changeOpacity(labelSelect, 1f);
					selectCharacterButton.collider.enabled = true;
				}else{
					VerifySelection();
				}
				break;
			}
			case 2:
			{
				Functions.changeTextureOffset(imageLeft, new Vector2(0, 0));
				Functions.changeTextureOffset(imageRight, new Vector2(-1, 0));
				// Character 2 cannot be bought here: while locked the button is dimmed and
				// disabled.
				if(core.unlockedNbot)
				{
					VerifySelection();
				}else{
					
					if(core.isPortuguese == true)
					{
						labelSelectText.text = "bloqueado";
					}else{
						labelSelectText.text = "locked";
					}
					Functions.changeOpacity(selectCharacterButton, 0.5f);
					Functions.changeOpacity(labelSelect, 0.5f);
					selectCharacterButton.collider.enabled = false;
				}
				break;
			}
		}
		
		
		// The arrows are only disabled here at the ends of the list; Next and Previous turn the
		// opposite arrow back on.
		if(index == characters.Length - 1)
		{
			rightArrow.collider.enabled = false;
		}
		
		if(index == 0)
		{
			leftArrow.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// The already selected character gets a dimmed, disabled button with the selected label; any
	/// other unlocked character gets an enabled select button.
	/// </summary>
	void VerifySelection()
	{
		if(core.selectedChar == index)
		{
			if(core.isPortuguese == true)
			{
				labelSelectText.text = "selecionado";
			}else{
				labelSelectText.text = "selected";
			}
			Functions.changeOpacity(selectCharacterButton, 0.5f);
			Functions.changeOpacity(labelSelect, 0.5f);
			selectCharacterButton.collider.enabled = false;
		}else{
			if(core.isPortuguese == true)
			{
				labelSelectText.text = "selecionar";
			}else{
				labelSelectText.text = "select";
			}
			Functions.changeOpacity(selectCharacterButton, 1f);
			Functions.changeOpacity(labelSelect, 1f);
			selectCharacterButton.collider.enabled = true;
		}
	}
	
	public void Next()
	{
		// Keeps index within the array; at the end, Next does nothing.
		if(index < characters.Length - 1)
		{
			leftArrow.collider.enabled = true;
			index ++;
			CheckSelectedCharacter();
		}
	}
	
	public void Previous()
	{
		if(index > 0)
		{
			rightArrow.collider.enabled = true;
			index --;
			CheckSelectedCharacter();
		}
	}
	
	/// <summary>
	/// Commits the choice to core.selectedChar and dims and disables the button. Case 2 does
	/// nothing while nbot is locked, and its button is disabled in that state anyway.
	/// </summary>
	public void SelectCharacter()
	{
		switch(index)
		{
		case 0:
			{
				Functions.changeOpacity(selectCharacterButton, 0.5f);
				Functions.changeRGB(selectCharacterButton, 0.5f);
				Functions.changeOpacity(labelSelect, 0.5f);
				selectCharacterButton.collider.enabled = false;
				core.selectedChar = index;
				if(core.isPortuguese == true)
				{
					labelSelectText.text = "selecionado";
				}else{
					labelSelectText.text = "selected";
				}
				break;
			}
		case 1:
			{
				if(core.unlockedAll)
				{
					Functions.changeOpacity(selectCharacterButton, 0.5f);
					Functions.changeRGB(selectCharacterButton, 0.5f);
					Functions.changeOpacity(labelSelect, 0.5f);
					selectCharacterButton.collider.enabled = false;
					core.selectedChar = index;
					if(core.isPortuguese == true)
					{
						labelSelectText.text = "selecionado";
					}else{
						labelSelectText.text = "selected";
					}
				}else{
					UnlockChar();
				}
				break;
			}
		case 2:
			{
				if(core.unlockedNbot)
				{
					Functions.changeOpacity(selectCharacterButton, 0.5f);
					Functions.changeRGB(selectCharacterButton, 0.5f);
					Functions.changeOpacity(labelSelect, 0.5f);
					selectCharacterButton.collider.enabled = false;
					core.selectedChar = index;
					if(core.isPortuguese == true)
					{
						labelSelectText.text = "selecionado";
					}else{
						labelSelectText.text = "selected";
					}
				}
				break;
			}
		}
	}
	
	private void UnlockChar()
	{
		// The purchase flow lives in MainMenu.UnlockAll.
		scripMainMenu.UnlockAll();
	}
}
