/*
 * Each frame, reads the level from the GameGUI on this object, derives caps and delays from it,
 * and spawns meteors at the screen edges aimed at the player, plus enemies at random points in
 * view. Spawned objects go into the public lists, and each cap is checked against a list's Count,
 * so an object counts toward its cap for as long as it stays in its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

	public GameObject[] NormalEnemies;
	public GameObject[] Meteors;
	public GameObject[] Pickups;

	GameObject player;
	public List<GameObject> enemies = new List<GameObject>();
	private float MaxEnemies;
	float enemySpawnFrequency = 3.0f;
	private float enemySpawnTimer;
	public List<GameObject> meteors = new List<GameObject>();
	float maxAsteroids = 3.0f;
	float asteroidSpawnTimer = 1.0f;
	public List<GameObject> pickUps = new List<GameObject>();

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Update () {
	// level 0 1 2 3 4 
	// Max = Level+1 == 1 2 3 4 5
		MaxEnemies = GetComponent<GameGUI>().Level + 1.0f;

		if (MaxEnemies > 5.0f) {
			MaxEnemies = 5.0f;
		}

		// Level 4 gives 4/2 + 3 = 5 meteors.
		maxAsteroids = (GetComponent<GameGUI>().Level/2) + 3.0f;

		if (meteors.Count < maxAsteroids && asteroidSpawnTimer <= 0f) 
		{
			// Random.Range on ints excludes the upper bound, so this draws 0 to 100 and the >= 50
			// test takes 51 of the 101 values.
			int corner = Random.Range(0, 101);

			float spawnPosX = Random.value;
			float spawnPosY = Random.value;

			// One branch pins X near the left or right edge, the other pins Y near the bottom or
			// top, and the other coordinate stays random along that edge.
			if (corner >= 50)
			{
				int whichXCorner = Random.Range(0, 101);
				if (whichXCorner >= 50)
				{
					spawnPosX = .1f;
				} else {
					spawnPosX = .9f;
				}

			} else {
				int whichYCorner = Random.Range(0, 101);
				if (whichYCorner >= 50)
				{
					spawnPosY = .1f;
				} else {
					spawnPosY = .9f;
				}
			}

			// The viewport z is a distance from the camera, so negating the camera's z puts the
			// meteor on the world z = 0 plane when the camera looks along +z.
			GameObject Meteor = Instantiate (Meteors[Random.Range(0, Meteors.Length)],	Camera.main.ViewportToWorldPoint(new Vector3(spawnPosX, spawnPosY, -Camera.main.transform.position.z)), Quaternion.identity) as GameObject;
			// Integer Random.Range(5, 10) gives 5 to 9 on each axis, so meteors can be stretched
			// unevenly.
			Meteor.transform.localScale = 
				new Vector3(Random.Range(5, 10), Random.Range(5, 10), Random.Range(5, 10));

			meteors.Add(Meteor);
			// The direction is not normalized, so meteors spawned farther from the player get a
			// larger push.
			Vector3 direction = player.transform.position - Meteor.transform.position;
			// This reads Level from the main camera's GameGUI, not this object's. At level 5, (5 +
			// 5) / 5 = 2.
			float speedMult = (Camera.main.GetComponent<GameGUI>().Level + 5)/5;
			Meteor.rigidbody2D.AddForce(new Vector2(direction.x * 20f * speedMult, direction.y * 20f * speedMult));
			asteroidSpawnTimer = 1.0f;
		}
        // The countdown stops once it dips below zero, which keeps the meteor check above ready to
        // fire.
        if (asteroidSpawnTimer >= 0f){
            asteroidSpawnTimer -= Time.deltaTime;
        }

		// Level 5 gives 2.0 - 0.5 = 1.5 s between enemies, and the 0.1 s floor applies from level
		// 19.
		enemySpawnFrequency = 2.0f - (GetComponent<GameGUI>().Level * 0.1f);

		if (enemySpawnFrequency < 0.1f) {
			enemySpawnFrequency = 0.1f;
		}

		if (enemies.Count < MaxEnemies ) {

			// The timer only advances while under the cap, so at the cap it pauses rather than
			// resets.
			enemySpawnTimer += Time.deltaTime;
			if (enemySpawnTimer >= enemySpawnFrequency) {
				int spawnedEnemyId = Random.Range(0, NormalEnemies.Length);
				GameObject spawnedEnemy = Instantiate (NormalEnemies[spawnedEnemyId],
				                                             Camera.main.ViewportToWorldPoint(new Vector3(Random.value, Random.value, -Camera.main.transform.position.z)), 
				                                             Quaternion.identity) as GameObject;
				enemySpawnTimer = 0.0f;
				enemies.Add(spawnedEnemy);
			}
		}

	}
}
