/*
 * Slowly follows the player on the x-y plane while keeping the camera's own z, and runs a shake.
 * Shake records the current rotation and an intensity; Update jitters the rotation around it,
 * drives the Vignetting chromatic aberration and lowers the intensity by the decay each frame,
 * then restores the start rotation. Callers clear isShaking before calling Shake so that it
 * restarts a running shake.
 */
using UnityEngine;

public class CameraControls : MonoBehaviour {
	
	public GameObject Player;
	
	private Quaternion shakeStartRotation; 
	private Quaternion OriginalRot; 
	private float shake_decay; 
	private float shake_intensity;
	
	public bool isShaking;
	
	// Use this for initialization
	void Start () {
		if(!Player)
		Player = GameObject.FindGameObjectWithTag("Player");
		
		OriginalRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(shake_intensity > 0)
		{
			transform.rotation = new Quaternion(shakeStartRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f, shakeStartRotation.y + Random.Range(- shake_intensity, shake_intensity) * .2f, shakeStartRotation.z + Random.Range(- shake_intensity, shake_intensity)* .2f, shakeStartRotation.w + Random.Range(- shake_intensity, shake_intensity)* .2f); 
			
			GetComponent<Vignetting>().chromaticAberration = shake_intensity * 100;
			// With intensity .33 and decay .01, the shake lasts about 33 frames.
			shake_intensity -= shake_decay;
		}
		else{
			isShaking = false;
			transform.rotation = OriginalRot;
		
		}
		
		
		// A factor of deltaTime * .05 moves the camera a tiny part of the gap each frame, about
		// 0.08% at 60 fps.
		transform.position = Vector3.Lerp(transform.position, new Vector3(Player.transform.position.x, Player.transform.position.y, transform.position.z), Time.deltaTime * .05f);
	}
	
	public void Shake(float intensity, float decay)
	{
		if(!isShaking)
		{
		isShaking = true;
		shakeStartRotation = transform.rotation;
		shake_intensity = intensity; 
		shake_decay = decay;
		}
	}
}
