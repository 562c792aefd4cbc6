/*
 * Drives the player character. Start looks up the shared Action, GameCore and ColorCbot scripts,
 * hides the shot template, picks a music track and sets up the animation clips for the selected
 * character. Update then turns the public flags (left, right, jump, dashing, shoot, rotateLeft,
 * rotateRight, jumpBack) into animation, turning and one CharacterController move per frame.
 * Horizontal motion comes from the facing direction. Vertical motion comes from vSpeed, which
 * collision flags, jump, dash, jump-back and gravity adjust in that order before the Move call.
 * Trigger volumes and a puzzle timer change the active hologram, a tag string that
 * ColorCbot.ChangeColor reads back.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
	public int blueHolograms = 0;
	public int greenHolograms = 0;
	public int redHolograms = 0;
	public int yellowHolograms = 0;
	/// <summary>
	/// Sum of the four colour counters; nothing in this class changes them, so the total depends
	/// only on other code.
	/// </summary>
	public int getHologramsColected()
	{
		return blueHolograms + greenHolograms + redHolograms + yellowHolograms;
	}
	
	private GameCore core;
	public Action scriptAction;
	
	/// <summary>
	/// Update rewrites speed every frame (9 while jumping, 7 otherwise, 1 during the slow part of a
	/// jump-back), so this starting value only lasts until the first frame.
	/// </summary>
	private int speed = 7;// character speed
	private int jumpSpeed = 20;// character jump speed
	/// <summary>
	/// Update keeps gravity and jumpSpeed at these magnitudes and only flips their sign when
	/// reverseGravity changes.
	/// </summary>
	private int gravity = 32;// gravity
	public float dashSpeed = 25;
	
	/// <summary>
	/// Multiplier on the forward vector: 1 while left or right is held, 0 otherwise; direction
	/// comes from the character's rotation, not from the sign of this value.
	/// </summary>
	private int lado; //character direction
	
	/// <summary>
	/// jump is cleared at the end of every Update, so each time it is set it triggers exactly one
	/// jump; dashing stays on until the dash decays or is cancelled.
	/// </summary>
	public bool right, left, jump, dashing, dashForward;// condition booleans
	public float startDash, startJumpBack;
	
	public bool reverseGravity = false;
	private bool changed = false;
	
	//private
	private Vector3 moveDirection = Vector3.zero; // direction of movement
	
	bool onRoof = false;
	bool jumping = false;
	/// <summary>
	/// True when the controller's collision flags are exactly neither Above nor Below, including
	/// while touching only a side.
	/// </summary>
	bool caindo = false;
	
	int direcaoDash;
	
	//shoot
	public bool shoot;
	
	public Transform armature;
	
	public bool lookingLeft ,lookingRight;
	public bool rotateLeft, rotateRight;
	
	public string activeHologram;
	
	public GameObject tiro;//texture to shoot
	
	public Transform mira;//horizontal aim
	
	//other scripts
	public ColorCbot scriptColor;
	
	//gravity and directions controller
	public float vSpeed = 0f;//vertical speed
	CharacterController controller;// character controller
	
	float time; //time
	
	public bool jumpBack; // turn around controller
	/// <summary>
	/// Counts consecutive frames touching the ceiling under normal gravity, so the jump is stopped
	/// once on first contact rather than every frame.
	/// </summary>
	int touchedAbove;
	/// <summary>
	/// The upward kick of 4 is applied only while this is 0; nothing in this class resets it.
	/// </summary>
	public int contJumpBack;
	
	public int ladoJumpBack;
	
	#region sound
	//sound
	public AudioSource soundEmitter;
	public AudioClip sound_gravity,sound_dash,sound_jump,sound_shoot,defeito;
	public AudioClip[] soundEmissor, musics;
	#endregion
	
	#region camera
	//camera zoom
	bool cameraIn,cameraOut,cameraMuda;
	public Transform cameraEfeito;
	/// <summary>
	/// Only velocity.x is used, as the SmoothDamp state for the camera's z position.
	/// </summary>
	Vector2 velocity;
	#endregion
	
	#region puzzle
	//puzzle update
	public bool puzzleFound = false;
	#endregion
	
	private GameObject tiroClone;
	
	private Animation _animation;
	private Transform _transform;
	
	public bool isPumpkin;
	
	void Start() 
	{
		_animation = animation;
		_transform = transform;
		//achar scripts//
		if(GameObject.Find ("Action") != null)
		{
			scriptAction = GameObject.Find ("Action").GetComponent<Action>();
		}
		else{
			Debug.LogError("nao encontrou Action");	
		}
		
		if(GameObject.Find ("GameCore") != null)
		{
			core = GameObject.Find ("GameCore").GetComponent<GameCore>();
		}
		else{
			Debug.LogError("nao encontrou gamecore");	
		}
		
		
		
		//achar scripts//
		if(GameObject.Find("player_arm") != null)
		{
			// The active character's object name comes from playerHandle.player_active, and the
			// ColorCbot in that object's children gets the colour changes.
			string cbot_name = GameObject.Find("player_handle").GetComponent<playerHandle>().player_active;
			scriptColor = GameObject.Find(cbot_name).GetComponentInChildren<ColorCbot>();
		}
		else
		{
			Debug.LogError("nao encontrou player_arm");	
		}
		
		//pegar camera
		cameraEfeito = Camera.mainCamera.transform;
		
		// selectedChar 1 chooses the shootPumpkin shot and the pumpkin animation set; 2 swaps the
		// arm and weapon materials for nbot_final.
		isPumpkin = core.selectedChar == 1;
		
		//pegar tiro
		if(core.selectedChar == 1)
		{
			if(GameObject.Find("shootPumpkin") != null)
			{
				tiro = GameObject.Find("shootPumpkin");
				// The template stays hidden; shots are shown clones of it.
				tiro.active = false;
			}
			else{
				Debug.LogError("nao encontrou shootPumpkin");	
			}
		}
		else if(GameObject.Find("Shoot") != null)
		{
			tiro = GameObject.Find("Shoot");
			tiro.SetActiveRecursively(false);
		}
		else{
			Debug.LogError("nao encontrou Shoot");	
		}
		
		
		
		//music
		if(core != null)
		{
			// Track index is whole seconds since startup modulo the track count, e.g. Time.time
			// 7.4 with 3 tracks gives 7 % 3 = 1; musics needs at least one clip.
			core.audio.clip = musics[(int)Time.time % (musics.Length)];
			if(core.music)
			{
				core.audio.Play();
			}
		}
		
		// Get the character controller attached to the player
		if (!controller) 
		{
			controller = GetComponent<CharacterController>();
		}
		
		//animação
		if(isPumpkin)
		{
			// All pumpkin clips first run at 0.2 speed; JUMP, DASH and SHOOTING are then given
			// their own speeds.
			foreach(AnimationState state in _animation)
			{
				state.speed = 0.2f;
			}
			//WALK,STOPED,JUMP,DASH,SHOOTING
			_animation["WALK"].wrapMode = WrapMode.Loop;
			_animation["STOPED"].wrapMode = WrapMode.Loop;
			_animation["JUMP"].wrapMode = WrapMode.Once;
			_animation["DASH"].wrapMode = WrapMode.Once;
			_animation["SHOOTING"].wrapMode = WrapMode.Once;
			
			// Clips on a higher layer override lower ones, so JUMP, DASH and the shots play over
			// walking, and STOPED sits below WALK.
			_animation["WALK"].layer = 0;
			_animation["STOPED"].layer = -1;
			_animation["JUMP"].layer = 1;
			_animation["DASH"].layer = 2;
			_animation["SHOOTING"].layer = 1;
			
			_animation["JUMP"].speed = 0.5f;
			_animation["DASH"].speed = 1f;
			_animation["SHOOTING"].speed = 1f;
		}else
		{
			//animação
			_animation["WALK"].wrapMode = WrapMode.Loop;
			
			_animation["STOPED"].wrapMode = WrapMode.Loop;
			
			_animation["SHOOT_C"].wrapMode = WrapMode.Once;
			
			_animation["SHOOT_F"].wrapMode = WrapMode.Once;
			
			_animation["SHOOT_T"].wrapMode = WrapMode.Once;
			
			_animation["WALK"].layer = 0;
			_animation["STOPED"].layer = -1;
			_animation["SHOOT_C"].layer = 1;
			_animation["SHOOT_F"].layer = 1;
			_animation["SHOOT_T"].layer = 1;
		}
		
		//nbot
		if(core.selectedChar == 2)
		{
			transform.FindChild("Armature").FindChild("player_arm").renderer.material = Resources.Load("nbot_final") as Material;
			transform.FindChild("Armature").FindChild("arma").renderer.material = Resources.Load("nbot_final") as Material;
		}

		if(core.puzzleGravity)
		{
			// In the gravity puzzle the blue hologram is active from the start.
			changeActiveHologram(2, "cubo_azul");
		}
	}
	
	/// <summary>
	/// Time of the last automatic hologram change and the position, 1 to 3, in that cycle; 0 means
	/// the cycle has not started.
	/// </summary>
	float lastChange = 0;
	int hologramIndex =0;
	
	void Update() 
	{
		
		if(core.puzzleChangeHologram)
		{
			// Cycles the hologram at most once every 0.8 seconds while the puzzle flag is on.
			if(Time.time > lastChange + 0.8f)
			{
				NextHologram();
			}
		}
		
		#region camera
		if(cameraIn == true && cameraMuda == true)
		{
			// Eases the camera forward to z = -13; once it gets there both flags are cleared and
			// the zoom stops.
			if(cameraEfeito.position.z < -13) 
			{
				float posZ = Mathf.SmoothDamp(cameraEfeito.position.z, -13, ref velocity.x, 0.8f);
				cameraEfeito.position = new Vector3(cameraEfeito.position.x, cameraEfeito.position.y, posZ);
			}
			else {
				cameraMuda = false;
				cameraIn = false;
			}
		}
		if(cameraOut == true && cameraMuda == true)
		{
			// Same easing in the other direction, out to z = -22.
			if(cameraEfeito.position.z > -22) 
			{
				float posZ = Mathf.SmoothDamp(cameraEfeito.position.z, -22, ref velocity.x, 0.8f);
				cameraEfeito.position = new Vector3(cameraEfeito.position.x, cameraEfeito.position.y, posZ);
			}
			else {
				cameraMuda = false;
				cameraOut = false;
			}
		}
		#endregion

		#region shoot
        
		if(shoot)
		{
			// Fires only when the yaw is at one end of the 90 to 270 turning range; a request made
			// mid-turn keeps shoot set and fires once the turn finishes.
			if(_transform.localEulerAngles.y < 91 || _transform.localEulerAngles.y > 269)
			{
				if(!isPumpkin)
				{
					_animation.CrossFade("SHOOT_F");
				}
				else{
					_animation.CrossFade("SHOOTING");
				}
				
				tiroClone = Instantiate(tiro, mira.position, mira.rotation) as GameObject;
				// The clone copies the hidden template, so it is shown here.
				tiroClone.SetActiveRecursively(true);
				// Each shot clone removes itself after 10 seconds.
				Destroy(tiroClone, 10);
				shoot = false;
			}
		}
		#endregion

		#region rotate
        
        
			if(rotateLeft)
			{

				// Turns at 1000 degrees per second, clamped to 90 to 270; at 60 fps that is about
				// 16.7 degrees a frame, so a full 180 degree turn takes about 11 frames. z is
				// pinned to -3 during the turn.
				_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x,Mathf.Clamp(_transform.localEulerAngles.y +Time.deltaTime*1000,90,270),_transform.localEulerAngles.z);
				if(_transform.localEulerAngles.y >= 270)
				{
					rotateLeft = false;
				}

				transform.position = new Vector3(transform.position.x,transform.position.y,-3);

			}
			if(rotateRight)
			{
				_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x,Mathf.Clamp(_transform.localEulerAngles.y - Time.deltaTime*1000,90,270),_transform.localEulerAngles.z);

				// Stops a little above 90 instead of testing for exactly 90.
				if(_transform.localEulerAngles.y <= 90.01f)
				{
					rotateRight = false;
				}

				transform.position = new Vector3(transform.position.x,transform.position.y,-3);
			}
        #endregion

        if(right==true || left==true)
		{
			lado = 1;
            _animation.CrossFade("WALK");
        }else{

			lado = 0;
			if(!jumping)
			{
				_animation.CrossFade("STOPED");
			}
		}
		
		
			// Recomputed from scratch each frame; dash and jump-back may replace it, and its y is
			// overwritten with vSpeed just before the move.
			moveDirection = _transform.forward * lado * speed;
		
		
		if(caindo)
		{
			if(reverseGravity)
			{
				if(controller.collisionFlags == CollisionFlags.Above)
				{
					jumping = false;
				}
			}
		}
		
		
		
		//caindo
		if(controller.collisionFlags != CollisionFlags.Above && controller.collisionFlags != CollisionFlags.Below)
		{
			caindo = true;
		}else{
			caindo = false;
		}
		//caindo
		
		//parar de pular
		if(controller.collisionFlags == CollisionFlags.Below)
		{
			jumping = false;
			vSpeed = 0;
			touchedAbove = 0;
		}
		
		if(!left && !right)
		{
			if(controller.collisionFlags == CollisionFlags.Above && reverseGravity)
			{
				jumping = false;
				vSpeed = 0;
			}
		}
		
		
		if(controller.collisionFlags == CollisionFlags.Above && !reverseGravity)
		{
			touchedAbove++;
		}else{
			touchedAbove = 0;
		}


		// First ceiling frame only: the counter goes to 2 here and keeps rising after that, so
		// vSpeed is zeroed once per contact.
		if(touchedAbove == 1)
		{

				jumping = false;
				vSpeed = 0;

			touchedAbove ++;
		}
		
		// pular
		if(jumping)
		{
			// moveDirection has already been computed this frame, so this speed change takes
			// effect on the next frame.
			speed = 9;
		}
		else{
			speed = 7;
		}
		
			if(controller.collisionFlags == CollisionFlags.Above && !jumping && reverseGravity)
			{
				jumping = false;
				vSpeed = 0;
			}
		
		if (jump) 
		{
			if(!isPumpkin)
			{
				animation.CrossFadeQueued("SHOOT_C", 0.3f, QueueMode.PlayNow);
			}
			else{
				animation.CrossFadeQueued("JUMP", 0.3f, QueueMode.PlayNow);
			}
			jumping = true;
			// jumpSpeed carries the current gravity sign (negative under reversed gravity), so the
			// jump pushes away from whichever surface counts as the floor.
			vSpeed = jumpSpeed;
		}
		
		
		//"voar"
		time = Time.time;
		
		// dashSpeed drops 40 per second toward zero, e.g. from 25 it falls below 5 after 0.5 s;
		// the dash then ends and the speed resets to 25. Vertical speed restarts from zero on
		// every dash frame unless a jump cancels the dash.
		if(dashing)
		{
			if(Mathf.Abs(dashSpeed) > 5)
			{
				moveDirection = transform.forward * dashSpeed;
				if(dashSpeed > 0)
				{
					dashSpeed -= 40 * Time.deltaTime;
				}
				else if(dashSpeed < 0)
				{
					dashSpeed += 40 * Time.deltaTime;
				}
				
			}
			else
			{
				dashSpeed = 25;
				dashing = false;
			}
			
			if(jump)
			{
				dashing = false;
				dashSpeed = 25;
			}
			else{
				vSpeed = 0;
			}
		}
		
		
		// While active it cancels any dash and turns scriptAction.action off. For the first 0.1 s
		// after startJumpBack it moves backward at 22; it then crawls at speed 1 and ends once 0.3
		// s have passed and caindo is false.
		if(jumpBack)
		{
			dashing = false;
			dashSpeed = 25;
			scriptAction.action = false;
			
			if(contJumpBack == 0)
			{
				vSpeed = 4;
			}
			contJumpBack++;
			
			if(time < startJumpBack + 0.1)
			{
				moveDirection = -_transform.forward * 22;
				
			}
			else{
				if(time > startJumpBack + 0.1 && time < startJumpBack + 0.3)
				{
					speed = 1;
				}
				if(caindo)
				{
					speed = 1;
				}
				if(time > startJumpBack + 0.3 && !caindo)
				{
					jumpBack = false;
				}
			}
		}
		else{
			scriptAction.action = true;
		}

			
		if(reverseGravity)
		{
			// Rolls toward 180 degrees on z at 600 degrees per second, so a full flip takes 0.3 s;
			// Abs keeps the magnitudes and only the sign of gravity and jumpSpeed changes.
			_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y,Mathf.Clamp(_transform.localEulerAngles.z + Time.deltaTime*600,0,180));
			
			gravity = -Mathf.Abs(gravity);
			jumpSpeed = -Mathf.Abs(jumpSpeed);
		}
		else{
			_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y,Mathf.Clamp(_transform.localEulerAngles.z - Time.deltaTime*600,0,180));
			
			gravity = Mathf.Abs(gravity);
			jumpSpeed = Mathf.Abs(jumpSpeed);
		}
		
		jump = false;
		// Euler integration: at gravity 32 and 60 fps vSpeed drops by about 0.53 each frame, and
		// Move scales the whole vector by deltaTime again.
		vSpeed -= gravity * Time.deltaTime;
		// Move our character
		moveDirection.y = vSpeed;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	#region camera
	// camera zoom trigger
	void OnTriggerEnter(Collider other) {
		// Hologram tags map to action-button textures (amarelo 1, azul 2, verde 3, vermelho 4);
		// camera tags start a zoom and cancel the opposite one.
		switch(other.tag)
		{
			case "cubo_verde":
			{
				changeActiveHologram(3, other.tag);
				break;
			}
			case "cubo_azul":
			{
				changeActiveHologram(2, other.tag);
				break;
			}
			case "cubo_amarelo":
			{
				changeActiveHologram(1, other.tag);
				break;
			}
			case "cubo_vermelho":
			{
				changeActiveHologram(4, other.tag);
				break;
			}
			
			case "cameraIn":
			{
				cameraIn = true;
				cameraMuda = true;
				cameraOut = false;
				break;
			}
			case "cameraOut":
			{
				cameraOut = true;
				cameraMuda = true;
				cameraIn = false;
				break;
			}
		}
	}
	#endregion
	
	#region changeColor
	
	/// <summary>
	/// The emitter clip is chosen as whole seconds modulo the clip count. activeHologram has to be
	/// set before ChangeColor, because ColorCbot reads it to pick the tint.
	/// </summary>
	void changeActiveHologram(int guiIndex, string tag){
		if(core != null)
		{
			if(core.sound)
			{
				soundEmitter.PlayOneShot(soundEmissor[(int)Time.time % (soundEmissor.Length)]);
			}	
		}
		scriptAction.actionButton.renderer.material.mainTexture = scriptAction.buttons[guiIndex];
		activeHologram = tag;
		scriptColor.ChangeColor();
	}
	
	/// <summary>
	/// Steps through verde, amarelo and vermelho only; the index wraps from 4 back to 1, so the
	/// first call after start gives verde and azul is never chosen here.
	/// </summary>
	void NextHologram () {
		int guiId = 0;
		hologramIndex++;
		if(hologramIndex==4){
			hologramIndex = 1;	
		}
		switch(hologramIndex){
			case 1 :
				activeHologram = "cubo_verde";
				guiId = 3;
			break;
			case 2 :
				activeHologram = "cubo_amarelo";
				guiId = 1;
			break;
			case 3 :
				activeHologram = "cubo_vermelho";
				guiId = 4;
			break;
	
		}
		scriptColor.ChangeColor();
		// Setting the time here is what spaces the automatic changes in Update by 0.8 s.
		lastChange = Time.time;
		scriptAction.actionButton.renderer.material.mainTexture = scriptAction.buttons[guiId];
	}
	#endregion
}
