/*
 * Drives one enemy. Start scales its health, speed, damage and firing from the Level of the
 * GameGUI on the main camera, and Update handles death, shooting and flock-style movement each
 * frame. On death it updates the shared combo and score on GameGUI, removes itself from the
 * Spawner's enemies list, spawns floating score text and may heal the player. While the player is
 * within attackDist, Attack advances a cooldown and fires a fan of EnemyBullet copies.
 * NearbyObjects feeds the separation and alignment steering, and null entries are dropped from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyHealth : MonoBehaviour 
{
	public float					Health = 100f;
	public float					maxHealth = 100f;
	public int						EnemyStrength;
	public float					damage = 100;

	public float					moveSpeed = 5.0f;
	public GameObject 				Corpse;
	public GameObject 				pointsText;
	public float					pointsValue;
	
	private GameObject 				Player;
	public List<GameObject>			NearbyObjects = new List<GameObject>();
	public Vector2					moveDir = Vector2.zero;
	private float					minDistance;
	

	public bool 					isFlocker;
	
	
	private float 					bulletSpeed;
	private float					spreadamount;
	private int						numberOfBulletsFired;
		
	public float					attackTimer = 0.9f;
	public float					attackFrequency = 1.0f;
	private float					attackDist = 50.0f;
	
	private float					bulletLifeTime = 10.0f;
	public float					 turnSpeed;

	public GameObject 				EnemyBullet;

	void Start()
	{
		// ScaleWithLevel
		maxHealth = 90 + 10*Camera.main.GetComponent<GameGUI>().Level;
		Health = maxHealth;
		
		Player 					= GameObject.FindGameObjectWithTag("Player");
		
		// Level 10 gives 25 / 1.75 ≈ 14.3. Only homing bullets use this speed; all others get 25.
		bulletSpeed 			= 25f / (2 - 0.025f * Camera.main.GetComponent<GameGUI>().Level );
		// Level 10 gives 0.5 * 0.5 - 0.5 + 5 = 4.75 seconds.
		bulletLifeTime			= 0.05f * Camera.main.GetComponent<GameGUI>().Level * (0.05f * Camera.main.GetComponent<GameGUI>().Level) - 0.05f * Camera.main.GetComponent<GameGUI>().Level + 5;
		numberOfBulletsFired	= EnemyStrength;
		// This is integer division. With three bullets they sit 120 degrees apart.
		spreadamount			= 360 / numberOfBulletsFired;
		
		// attackfrequency = cooldown between shots
		attackFrequency			= -(0.01f * Camera.main.GetComponent<GameGUI>().Level * (0.01f * Camera.main.GetComponent<GameGUI>().Level)) - 0.01f * Camera.main.GetComponent<GameGUI>().Level + 2;
		// Level 10 gives -(0.1 * 0.1) - 0.1 + 2 = 1.89 seconds. The clamp keeps at least 0.1 s
		// between volleys.
		if(attackFrequency < 0.1f)
		{
			attackFrequency = 0.1f;
		}
		// Level 10 gives 0.25 - 0.5 + 0.5 = 0.25.
		moveSpeed 				= 0.05f * Camera.main.GetComponent<GameGUI>().Level * (0.05f * Camera.main.GetComponent<GameGUI>().Level) - (0.05f* Camera.main.GetComponent<GameGUI>().Level) + 0.5f;
		
		minDistance				= Random.Range (5, 20); // Stoke natural movement
		// Level 10 gives 1 - 1 + 10 = 10.
		damage					= 0.1f * Camera.main.GetComponent<GameGUI>().Level * (0.1f * Camera.main.GetComponent<GameGUI>().Level) - (0.1f * Camera.main.GetComponent<GameGUI>().Level) + 10;
		turnSpeed 				= 0.1f * Camera.main.GetComponent<GameGUI>().Level * (0.1f * Camera.main.GetComponent<GameGUI>().Level) + 1;
		
		// Initial attack timer is different from the rest 
		float scale = 2 - Camera.main.GetComponent<GameGUI>().Level * 0.1f;
		if ( scale < 1.5f )
		{
			scale = 1.5f;
		}
		// The timer starts part-charged. Level 0 gives 2 / 2 = 1 s before the first volley. From
		// level 5 up, scale stays at 1.5, so level 10 starts at 1.26 of a 1.89 s cooldown.
		attackTimer = attackFrequency / scale;
		
		// Face the player
		Vector2 Direction = new Vector2(Player.transform.position.x - transform.position.x, Player.transform.position.y - transform.position.y);
		// Points the local x axis, which bullets and movement treat as forward, at the player.
		transform.right = Direction;
	}
	
	void Update () 
	{
		if(Health <= 0f)
		{
			// Add to the death effects if possible
			if(Corpse != null)
			{
				Object.Instantiate(Corpse, transform.position, transform.rotation);
			}
			Camera.main.GetComponent<Spawner>().enemies.Remove(this.gameObject);
			Camera.main.GetComponent<GameGUI>().timeSinceLastKill = 0.0f;
			Camera.main.GetComponent<GameGUI>().currentCombo++;
			// currentCombo was already incremented, so a lone kill earns pointsValue + comboBonus.
			// With pointsValue 100, comboBonus 100 and a combo of 2, it earns 300.
			float Points = pointsValue + Camera.main.GetComponent<GameGUI>().currentCombo * Camera.main.GetComponent<GameGUI>().comboBonus;
			Camera.main.GetComponent<GameGUI>().Score += Points;	
			
			// The text is placed in viewport space after a random integer offset of -5 to 4 world
			// units on x and y.
			GameObject PointsText = Object.Instantiate(pointsText, Camera.main.WorldToViewportPoint(transform.position + new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), 0)), Quaternion.identity) as GameObject;
			PointsText.GetComponent<GUIText>().text = Points.ToString();
			
			if(Camera.main.GetComponent<GameGUI>().currentCombo > 1)
			{
				GameObject PointsText2 = Object.Instantiate(pointsText, Camera.main.WorldToViewportPoint(transform.position + new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), 0)), Quaternion.identity) as GameObject;
				PointsText2.GetComponent<GUIText>().text = Camera.main.GetComponent<GameGUI>().currentCombo.ToString() + "x Combo";
			}
			
			// Healing upgrade
			if(Camera.main.GetComponent<GameGUI>().shipPoints[2] >= 6)
			{
				// Each kill adds one player health once six purchases in upgrade row 2 are
				// counted.
				Player.GetComponent<CharacterControls>().health++;
			}
			// Destroy enemy 
			Destroy(this.gameObject);
		}
	
		// vector2 - point to the player
		Vector2 PlayerDirection = new Vector2(Player.transform.position.x - transform.position.x, Player.transform.position.y - transform.position.y);
		float PlayerMag = PlayerDirection.magnitude;
		
		if(PlayerMag <= attackDist)
		{									
			Attack(new Vector3(PlayerDirection.x, PlayerDirection.y, 0));
		}
		
		//If I'm too close, move away from my friends to prevent stacking
		Vector2 friendAlignmentDirection	= Vector2.zero;
		Vector2 moveAwayFromEnemyDir		= Vector2.zero;
		for(int i = 0; i < NearbyObjects.Count; i++)
		{
			if(NearbyObjects[i] != null)
			{
				Vector2 nearbyDirection		= new Vector2(NearbyObjects[i].transform.position.x - transform.position.x, NearbyObjects[i].transform.position.y - transform.position.y);
				float magnitude				= nearbyDirection.magnitude;
				// Move away from them
				moveAwayFromEnemyDir.x		+= nearbyDirection.x * 25.0f / magnitude ;
				moveAwayFromEnemyDir.y		+= nearbyDirection.y * 25.0f / magnitude ;
				
				// Try to mimic them
				if(NearbyObjects[i].tag == "Enemy")
				{
					
					// Alignment adds each enemy neighbour's last moveDir, scaled by the frame
					// time.
					friendAlignmentDirection.x	+= NearbyObjects[i].GetComponent<EnemyHealth>().moveDir.x * Time.deltaTime;
					friendAlignmentDirection.y	+= NearbyObjects[i].GetComponent<EnemyHealth>().moveDir.y * Time.deltaTime;
				}
			}
			else
			{
				NearbyObjects.Remove(NearbyObjects[i]);
			}
		}
		
		// Within minDistance (5 to 19, set in Start) the enemy stops chasing, and only the
		// neighbour terms move it.
		if(PlayerMag >= minDistance)
		{
				//Move Towards the player
				moveDir = PlayerDirection;
		}
		else
		{
			//move towards my peers
			moveDir = Vector2.zero;
		}
		
		// Actually apply the friend influence
		moveDir = moveDir - moveAwayFromEnemyDir + friendAlignmentDirection;
		
		// velocity is scaled by deltatime, so scale it back down
		rigidbody2D.velocity = moveDir * Time.deltaTime * 100 * moveSpeed;
		
		// Keeps the enemy on the z = 0 plane.
		if(transform.position.z != 0.0f)
			transform.position = new Vector3(transform.position.x,transform.position.y,0.0f);
	}
	
	void Attack(Vector3 playerDirection)
	{
		attackTimer += Time.deltaTime;
		
		if(attackTimer >= attackFrequency)
		{
			attackTimer = 0.0f;
			
			// Centres the fan. For 4 bullets spaced 90 degrees apart, offset starts at -(90 * 2) =
			// -180 and the bullets get -180, -90, 0 and 90.
			float offset = -(spreadamount * (numberOfBulletsFired/2));
			
			
			for(int i = 0; i < numberOfBulletsFired; i++)
			{
				Quaternion rot = Quaternion.AngleAxis(offset, playerDirection);
				offset += spreadamount;
				
				GameObject bullet = Instantiate(EnemyBullet, transform.position, Quaternion.identity) as GameObject;
				
				bullet.transform.right = playerDirection;
				// The bullet is aimed at the player first, then turned by this bullet's share of
				// the spread.
				bullet.transform.rotation = bullet.transform.rotation * rot;
				
				// Keep bullets usable
				bullet.GetComponent<EnemyBullet>().lifeTime = bulletLifeTime;
				bullet.GetComponent<EnemyBullet>().damage = damage;
				bullet.GetComponent<EnemyBullet>().turnSpeed = turnSpeed;
				if(bullet.GetComponent<EnemyBullet>().theType == ProjectileType.homing)
				{
					bullet.GetComponent<EnemyBullet>().moveSpeed = bulletSpeed;
				}
				else
				{
					bullet.GetComponent<EnemyBullet>().moveSpeed = 25.0f;
				}
			}
		}	
	}
}
