/*
 * Turns touches into floating on-screen sticks. Each instance is told apart by its GameObject
 * name, LeftJoystick or RightJoystick, and moves its base and thumb textures to where a touch
 * begins in its lower screen quarter. While the touch moves, it keeps the thumb near that origin
 * and writes an offset to position, which CharacterControls reads for movement or aim. When a
 * touch ends, the thumb is recentred, position is zeroed and both textures fade out.
 */
using UnityEngine;

public class DynamicJoystick : MonoBehaviour
{
	private GUITexture thumb;
	private GUITexture baseTex;
	private GameObject baseGameObject;
	private Vector2 origin;
	private float fadeInOpacity = .25f;
	private float baseWidth;
	private float baseHeight;
	public Vector2 position;
	private bool fadeIn;
	
	static DynamicJoystick[] joysticks;

	void Start()
	{
	// baseGameObject is private and unset before Start, so the base is always looked up by the
	// RightBase or LeftBase name here.
	if(!baseGameObject)
	{
		if(name == "RightJoystick")
		baseGameObject = GameObject.Find("RightBase");
		if(name == "LeftJoystick")
      baseGameObject = GameObject.Find("LeftBase");
    
      
	}
		// Cache a reference to the GUITexture component
		thumb = GetComponent<GUITexture>();
		baseTex = baseGameObject.GetComponent<GUITexture>();
		// The starting base size is cached and later used to turn thumb offsets into position
		// values.
		baseWidth = baseTex.pixelInset.width;
		baseHeight = baseTex.pixelInset.height;
	}
	
	void Update()
	{
		if(fadeIn)
		{
		// Each frame, alpha moves deltaTime * 5 of the remaining gap toward .25, about 8% at 60
		// fps; fading out below uses factor 2, about 3%.
		baseTex.color = new Color(baseTex.color.r, baseTex.color.g, baseTex.color.b, Mathf.Lerp(baseTex.color.a, fadeInOpacity, Time.deltaTime * 5));
		thumb.color = new Color(thumb.color.r, thumb.color.g, thumb.color.b, Mathf.Lerp(thumb.color.a, fadeInOpacity, Time.deltaTime * 5));
		}
		else if (!fadeIn)
		{
		baseTex.color = new Color(baseTex.color.r, baseTex.color.g, baseTex.color.b, Mathf.Lerp(baseTex.color.a, 0, Time.deltaTime * 2));
		thumb.color = new Color(thumb.color.r, thumb.color.g, thumb.color.b, Mathf.Lerp(thumb.color.a, 0 , Time.deltaTime * 2));
		}
				
				
		int count = Input.touchCount;
		
		// Each touch is tested against every phase case; an ending touch resets this stick
		// whichever side of the screen it is on.
		for(int i = 0; i < count; i++)
		{
			Touch touch = Input.GetTouch(i);
			
			Vector2 location = touch.position;
			

			if(location.x < Screen.width/2 && location.y < Screen.height/2  && name == "LeftJoystick" && touch.phase == TouchPhase.Began)
			{
				origin = location;
	
				// This centres the base on the touch: the inset x is origin.x minus half the base
				// width.
				baseTex.pixelInset = new Rect(origin.x - baseWidth/2, origin.y - baseHeight/2, baseTex.pixelInset.width, baseTex.pixelInset.height);
				
				thumb.pixelInset = new Rect(origin.x - thumb.pixelInset.width/2, origin.y - thumb.pixelInset.height/2 , thumb.pixelInset.width, thumb.pixelInset.height);
				
				fadeIn = true;
			}
			
			if(location.x > Screen.width - Screen.width/2 && location.y < Screen.height/2 && name == "RightJoystick" && touch.phase == TouchPhase.Began)
			{
				origin = location;
				
				baseTex.pixelInset = new Rect(origin.x - baseWidth/2, origin.y - baseHeight/2, baseTex.pixelInset.width, baseTex.pixelInset.height);

				thumb.pixelInset = new Rect(origin.x - thumb.pixelInset.width/2, origin.y - thumb.pixelInset.height/2 , thumb.pixelInset.width, thumb.pixelInset.height);
				
				fadeIn = true;			}
			

			
			// Moved touches are checked only for their side of the screen, not for the lower half.
			if(location.x < Screen.width/2 && name == "LeftJoystick" && touch.phase == TouchPhase.Moved)
			{
				// The thumb inset x is clamped between origin.x minus the thumb width and
				// origin.x, so the thumb centre stays within half a thumb width of the origin.
				thumb.pixelInset = new Rect(Mathf.Clamp(location.x - thumb.pixelInset.width / 2, origin.x - thumb.pixelInset.width, origin.x), Mathf.Clamp(location.y - thumb.pixelInset.height / 2, origin.y - thumb.pixelInset.height, origin.y), thumb.pixelInset.width, thumb.pixelInset.height);
				
				// position.x works out to (location.x - origin.x + baseWidth/2 - thumb width/2) /
				// baseWidth from the unclamped touch; with baseWidth 100 and thumb width 50, a
				// touch 40 pixels right of the origin gives 0.65.
				position = new Vector2((location.x - baseTex.pixelInset.x - thumb.pixelInset.width/2) / baseWidth, (location.y - baseTex.pixelInset.y - thumb.pixelInset.width/2) / baseHeight);
			}
			
			if(location.x > Screen.width - Screen.width/2 && name == "RightJoystick" && touch.phase == TouchPhase.Moved)
			{
				thumb.pixelInset = new Rect(Mathf.Clamp(location.x - thumb.pixelInset.width / 2, origin.x - thumb.pixelInset.width, origin.x), Mathf.Clamp(location.y - thumb.pixelInset.height / 2, origin.y - thumb.pixelInset.height, origin.y), thumb.pixelInset.width, thumb.pixelInset.height);
				
				position = new Vector2((location.x - baseTex.pixelInset.x - thumb.pixelInset.width/2) / baseWidth, (location.y - baseTex.pixelInset.y - thumb.pixelInset.width/2) / baseHeight);
			}
						
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{

				// This puts the thumb back on the origin where the touch began.
				thumb.pixelInset = new Rect(origin.x - thumb.pixelInset.width/2, origin.y - thumb.pixelInset.height/2 , thumb.pixelInset.width, thumb.pixelInset.height);
				position = Vector2.zero;
				
				fadeIn = false;

			}
		}
	}
}
