/*
 * Drives the player ship. Each frame, Update derives max health and max speed from GameGUI's
 * shipPoints[2] and sets GameGUI's game-over flag at zero health. It reads movement and aim from
 * touch joysticks, a gamepad or mouse and keyboard, fires the Gun's WeaponFire while aiming, and
 * draws an aim line with the LineRenderer. It then caps speed and keeps the ship on z = 0 and
 * inside the camera view. OnGUI draws the ammo and health bars on a 1920x1080 virtual canvas, and
 * the end of a meteor contact costs health, shakes the camera and pushes both bodies apart.
 */
using UnityEngine;

public class CharacterControls : MonoBehaviour {
	
	//Joysticks
public GUISkin GUIskin;
public DynamicJoystick leftJoystick;
public DynamicJoystick rightJoystick;
public GameObject JoysticksGO;
public GameObject Gun;
public Texture2D HealthBG, HealthBarFull, ammoBar;
public Color AimColor, EndAimColor, ReloadingAimColor, ReloadingEndAimColor;
	public float moveSpeed = 100;
	private  float maxspeed = 25;
	public float health = 100;
	public float maxHealth = 100;
	public float HealthbarFullPercentage = 1;
	Vector2 HealthBarSize = new Vector2(633.5f,63.35f);
	Vector2 HealthBarPos = new Vector2(0,70);
	
	float AmmoBarPercentage = 1;
	Vector2 AmmoBarSize = new Vector2(573, 57.3f);
	Vector2 AmmoBarPos = new Vector2(0,133.35f);
	
	float inputMessagetimer = 15;
	
	void Start()
	{
		//AimColor = aim color 1 
		//EndAimColor = aim color 2
		//ReloadingAimColor = aim color 3
		GetComponent<LineRenderer>().SetColors(AimColor, EndAimColor);
	}
	
	
	void Update()
	{
		// Each point in shipPoints[2] adds 10 to max health and 2 to max speed; with 3 points,
		// maxHealth is 130 and maxspeed is 31.
		maxHealth = 100 + Camera.main.GetComponent<GameGUI>().shipPoints[2] * 10;
		maxspeed = 25 + Camera.main.GetComponent<GameGUI>().shipPoints[2] * 2;
		
		// This is recomputed every frame, so the bar follows both damage and upgrades; 65 health
		// of 130 gives 0.5.
		HealthbarFullPercentage = health/maxHealth;
		
		if(health<=0)
		{
		// Only the GameGUI flag is set here; the rest of this method still runs every frame.
		Camera.main.GetComponent<GameGUI>().gameOver = true;

		}
		
		if(health>maxHealth)
		{
		// The clamp runs after maxHealth is derived, so 150 health with a maxHealth of 130 drops
		// to 130.
		health = maxHealth;

		}
		
		//check if the plarform is a mobile device
      if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
      {
      
      	//Character moves with left joystick
      	GetComponent<Rigidbody2D>().velocity = new Vector2(leftJoystick.position.x * moveSpeed, leftJoystick.position.y * moveSpeed);
      	
      	//Character aims with right joystick
      	if(rightJoystick.position.x !=0 || rightJoystick.position.y !=0)
      	{
      		// The target offset is the stick direction turned by 90 degrees. With world -z as the
      		// up hint, LookAt leaves the ship's local right axis pointing along the stick, the
      		// same axis the mouse branch sets directly.
      		transform.LookAt(transform.position + new Vector3(-rightJoystick.position.y ,rightJoystick.position.x, 0) , -Vector3.forward);
      		Gun.GetComponent<WeaponFire>().Fire();
      	}
      }
      
      //or it's a PC
      else
      {
	      //check if a gamepad is connected
	      if(Input.GetJoystickNames().Length > 0)
	      {
	      	//use the gamePad axes
	     		GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxis("ControllerX") * moveSpeed, -Input.GetAxis("ControllerY") * moveSpeed);
	     		if(Input.GetAxis("ControllerRightX") != 0 || Input.GetAxis("ControllerRightY") !=0)
	     		{
	     		// LookAt is used the same way as in the touch branch, so the local right axis ends
	     		// up along (ControllerRightX, -ControllerRightY), with the vertical axis inverted
	     		// like the move axis above.
	     		transform.LookAt(transform.position + new Vector3(Input.GetAxis("ControllerRightY") ,Input.GetAxis("ControllerRightX"), 0) , -Vector3.forward);
	     		Gun.GetComponent<WeaponFire>().Fire();
	     		}
	      }
	      else
	      {
	      	//make the character look in the direction of the mouse
	      	Vector3 pos = Input.mousePosition;
			   // z coordinate of game object on screen
			   pos.z = -Camera.main.transform.position.z;
				
				// Convert it to world points
				Vector3 mouseTarget = Camera.main.ScreenToWorldPoint(pos);
				
				var targetVector = mouseTarget - transform.position;
				// This turns the ship's local x axis toward the cursor; the aim line below is cast
				// along that axis.
				transform.right = targetVector;
				//fire a bullet when clicking
	      	if(Input.GetButton("Fire1"))
	      	{
	      	Gun.GetComponent<WeaponFire>().Fire();
	      	}
	      	
	      	//move in the direction for which the keyboard / controller is pressed to
	      	GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxis("Horizontal") * moveSpeed,Input.GetAxis("Vertical") * moveSpeed);
	      }
      }
      // The ray starts one unit out along the aim axis, so colliders lying only within that first
      // unit of the ship's centre are not hit.
      RaycastHit2D hit = Physics2D.Raycast(transform.position + transform.right , new Vector2(transform.right.x , transform.right.y));
      if(hit.collider != null)
      {
      GetComponent<LineRenderer>().SetPosition(1, new Vector2(hit.point.x , hit.point.y));
      }
      else
      {
      // With no hit, the aim line ends 25 units out along the aim axis.
      GetComponent<LineRenderer>().SetPosition(1, transform.position + transform.right * 25);
      }
      GetComponent<LineRenderer>().SetPosition(0, transform.position);
      
      //if the players moves faster than a certain value reduce the speed so the move speed is always the same
      if(GetComponent<Rigidbody2D>().velocity.magnitude > maxspeed)
      {
      	// The velocity keeps its direction but its length is capped: (30, 40) has length 50 and
      	// becomes (15, 20) when maxspeed is 25.
      	GetComponent<Rigidbody2D>().velocity = Vector3.Normalize(GetComponent<Rigidbody2D>().velocity) * maxspeed;
      }
      
      //lock the player on the xy plane
      if(transform.position.z != 0)
      {
      	transform.position = new Vector3(transform.position.x, transform.position.y, 0);
      }
      
      Vector2 viewportPos = Camera.main.WorldToViewportPoint(transform.position);
      
		
      //lock player within the screen
      if(viewportPos.x > 1 || viewportPos.x < 0)
      {
		// Whenever the ship is outside the view horizontally, x velocity is set to zero here,
		// after input has set it this frame; the vertical check below does the same for y.
		GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
      }
      
      if(viewportPos.y > 1 || viewportPos.y < 0)
      {
		 GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, 0, 0);
      }
       

	}
	
	//gui stuff
	void OnGUI()
	{
		// The layout uses a 1920x1080 canvas that GUI.matrix scales to the real screen; at
		// 1280x720, both factors are about 0.667.
		float screenWidth = 1920;
	   float screenHeight = 1080;
	
	   // Scale factors
	   float widthScale = Screen.width / screenWidth;
	   float heightScale = Screen.height / screenHeight;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(widthScale, heightScale, 1));
		
			GUI.skin = GUIskin;
		
		// The gamepad hint shows only in the web player with no joystick connected, and only until
		// 15 seconds of display have passed.
		if(Input.GetJoystickNames().Length == 0 && Application.platform == RuntimePlatform.WindowsWebPlayer && inputMessagetimer> 0)
		{
		GUI.Label(new Rect(0, screenHeight - 105, screenWidth, 100), "Plays best on a gamepad" , GUIskin.FindStyle("HUDText"));
		// The timer only counts down while the hint shows, once a frame on the Repaint event.
		if(Event.current.type == EventType.Repaint)
		{
		inputMessagetimer = inputMessagetimer - Time.deltaTime;
		}
		}
		
		if(!Camera.main.GetComponent<GameGUI>().isPaused && !Camera.main.GetComponent<GameGUI>().gameOver && !Camera.main.GetComponent<GameGUI>().attributePointsOpen)
		{
		
		//AmmoBar
		GUI.BeginGroup(new Rect(AmmoBarPos.x, AmmoBarPos.y , AmmoBarSize.x, AmmoBarSize.y)); 
		GUI.DrawTexture(new Rect(0,0,AmmoBarSize.x, AmmoBarSize.y), HealthBG);
		// The inner group clips the full bar texture to a width of AmmoBarSize.x times the
		// percentage; at 0.5, only the left 286.5 of the 573 pixels show.
		GUI.BeginGroup(new Rect(0, 0, AmmoBarSize.x * AmmoBarPercentage, AmmoBarSize.y));
		GUI.DrawTexture(new Rect(0, 0 , AmmoBarSize.x, AmmoBarSize.y), ammoBar);
		GUI.EndGroup();
		GUI.EndGroup();
		
		if(Gun.GetComponent<WeaponFire>().isReloading)
		{
			// While reloading, the ratio reloadTimer / reloadTime blends the aim line from the
			// reloading colours at 0 to the normal colours at 1, and the same ratio fills the ammo
			// bar.
			GetComponent<LineRenderer>().SetColors(Color.Lerp(ReloadingAimColor, AimColor, Gun.GetComponent<WeaponFire>().reloadTimer / Gun.GetComponent<WeaponFire>().reloadTime), Color.Lerp(ReloadingEndAimColor, EndAimColor, Gun.GetComponent<WeaponFire>().reloadTimer / Gun.GetComponent<WeaponFire>().reloadTime));

			AmmoBarPercentage = Gun.GetComponent<WeaponFire>().reloadTimer / Gun.GetComponent<WeaponFire>().reloadTime;
			GUI.Label(new Rect(AmmoBarPos.x, AmmoBarPos.y , AmmoBarSize.x, AmmoBarSize.y), "Reloading" , GUIskin.FindStyle("HUDTextSmall"));
		}
		else
      {
      	GetComponent<LineRenderer>().SetColors(AimColor, EndAimColor);
			AmmoBarPercentage = Gun.GetComponent<WeaponFire>().numberOfBulletsInMag / Gun.GetComponent<WeaponFire>().magSize;
			GUI.Label(new Rect(AmmoBarPos.x, AmmoBarPos.y , AmmoBarSize.x, AmmoBarSize.y), string.Empty + Gun.GetComponent<WeaponFire>().numberOfBulletsInMag , GUIskin.FindStyle("HUDText"));	
		
		}
		
		//HealthBar
		GUI.BeginGroup(new Rect(HealthBarPos.x, HealthBarPos.y , HealthBarSize.x, HealthBarSize.y)); 
		GUI.DrawTexture(new Rect(0,0,HealthBarSize.x, HealthBarSize.y), HealthBG);
		// The health bar is clipped in the same way, using the ratio computed in Update.
		GUI.BeginGroup(new Rect(0, 0, HealthBarSize.x * HealthbarFullPercentage, HealthBarSize.y));
		GUI.DrawTexture(new Rect(0, 0 , HealthBarSize.x, HealthBarSize.y), HealthBarFull);
		GUI.EndGroup();
		GUI.EndGroup();
		// The "0" format rounds health to a whole number, so 64.6 shows as 65/130.
		GUI.Label(new Rect(HealthBarPos.x, HealthBarPos.y , HealthBarSize.x, HealthBarSize.y), health.ToString("0") + "/" + maxHealth , GUIskin.FindStyle("HUDText"));
		
		}
	}
	
	//when an object collides with the player
	void OnCollisionExit2D(Collision2D other)
	{
		// This runs when contact ends, so a meteor is handled once per contact, not every frame it
		// touches.
		if(other.gameObject.tag == "Meteor")
		{
		health = health - 5;
		// Shake ignores calls while isShaking is true, so the flag is cleared first to restart any
		// running shake.
		Camera.main.GetComponent<CameraControls>().isShaking = false; 
		Camera.main.GetComponent<CameraControls>().Shake(.33f, .01f); 
		Camera.main.GetComponent<cameraBGColorLerp>().Flash();
		Vector3 diff = other.transform.position - transform.position;
		// diff points from the ship to the meteor, so each body is pushed away from the other;
		// with diff (2, 0) and moveSpeed 100, the ship gets (-100, 0) and the meteor (200, 0).
		GetComponent<Rigidbody2D>().AddForce(new Vector2(-diff.x * moveSpeed / 2 , -diff.y * moveSpeed / 2));
		other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(diff.x * moveSpeed, diff.y * moveSpeed));
		}
	}

}
