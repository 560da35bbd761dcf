/*
 * Cycles the camera background and the star particle color through paired palettes, and the cycle
 * is shorter when the player's health value is lower. Flash() pauses the cycle and pulses toward
 * flashColor for 0.5 s, then restores the color it captured.
 */
using UnityEngine;

public class cameraBGColorLerp : MonoBehaviour
{
	public Color[] colors;
	public Color[] Starcolors;
	public int currentIndex = 0;
	public float changeColourTime = 2.0f;
	int nextIndex = 0;
	float timer = 0.0f;
	Color initialColor;

	bool flashing = false;
	float FlashTimer = 0.5f;
	public Color flashColor;
	float flashDuration = 0.1f;

	public GameObject BGStars;
	GameObject player;

	void Start ()
	{
		if (colors == null || colors.Length < 2) 
		{
			Debug.Log("Need to setup colors array in inspector");
		}
		// Starcolors is read with the same indices, so it needs at least as many entries as
		// colors.
		nextIndex = (currentIndex + 1) % colors.Length;
		player = GameObject.FindGameObjectWithTag("Player");
		
	}

	void Update (){
		if (!player) {
			// With no player, a 2 s start jumps to about 5 s and then shrinks by 1 s every 50 s
			// until it reaches 1 s, after which the test stops updating it.
			if (changeColourTime > 1f) {
				changeColourTime = 5f - Time.timeSinceLevelLoad/50f;
			}
		}
		else {
			// A value of 1 gives 5 s per color and 0 gives 1 s.
			changeColourTime = 1 + player.GetComponent<CharacterControls>().HealthbarFullPercentage * 4f;
		}

		if(flashing == true)
		{
						FlashTimer -= Time.deltaTime;
						// PingPong over 0.1 s sweeps t from 0 to 1 and back every 0.2 s.
						float t = Mathf.PingPong (Time.time, flashDuration) / flashDuration;
						camera.backgroundColor = Color.Lerp (initialColor, flashColor, t);
						if (FlashTimer <= 0)
						{
						camera.backgroundColor = initialColor;
						flashing = false;
						FlashTimer = 0.5f;
						}
		}
		else
		{
								timer += Time.deltaTime;
								if (timer > changeColourTime) {

											currentIndex = (currentIndex + 1) % colors.Length;
											nextIndex = (currentIndex + 1) % colors.Length;
											timer = 0.0f;
								}
								
								camera.backgroundColor = Color.Lerp (colors [currentIndex], colors [nextIndex], timer / changeColourTime);
								BGStars.GetComponent<ParticleSystem>().startColor = Color.Lerp(Starcolors[currentIndex], Starcolors[nextIndex], timer/changeColourTime);
		}

		// Lifetime falls from 5 until it drops below 2.5 at about 62.5 s, and size grows from 1
		// until it reaches 15 at about 350 s.
		if(BGStars.GetComponent<ParticleSystem>().startLifetime > 2.5f)
		{
			BGStars.GetComponent<ParticleSystem>().startLifetime = 5f - Time.timeSinceLevelLoad/25f;
		}
		if(BGStars.GetComponent<ParticleSystem>().startSize < 15){
			BGStars.GetComponent<ParticleSystem>().startSize = 1 + Time.timeSinceLevelLoad/25f;
		}

	}
	
	public void Flash()
	{
		flashing = true;
		initialColor = camera.backgroundColor;
	}
}
