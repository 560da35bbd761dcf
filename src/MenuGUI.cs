/*
 * Draws the main menu on a 1920 by 1080 canvas scaled to the screen. Play loads scene index 1.
 * Start resets timeScale to 1, because the game scene can leave it at 0.
 */
using UnityEngine;

public class MenuGUI : MonoBehaviour {

	private string		menupos = "Main";
	public	GUISkin		GUIskin;

	void Start()
	{
		Time.timeScale = 1;
	}
	
	void OnGUI() 
	{	
		
		float aspectRatioWidth = 1920;
		float aspectRatioHeight = 1080;
		
		float scaleX = Screen.width / aspectRatioWidth;
		float scaleY = Screen.height / aspectRatioHeight;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(scaleX,scaleY,1));
		
		GUI.skin = GUIskin;
			
		// Main is the only menu state handled here.
		if(menupos == "Main")
		{
			GUI.Label(new Rect(0,0, aspectRatioWidth,aspectRatioHeight), "Chroma Blitz", GUIskin.FindStyle("Header"));
			
			if(GUI.Button(new Rect(aspectRatioWidth/2 - 250, 400, 500, 200), "Play", GUIskin.FindStyle("MenuButton")))
			{
				Application.LoadLevel(1);
			}
		}
	}
}
