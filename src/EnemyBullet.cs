/*
 * Moves an enemy projectile along its local x axis, steering toward the player when its type is
 * homing, and keeps it on z = 0. It is removed when it leaves the camera view, or when lifeTime
 * counts down to zero, which also spawns the optional explosion. A trigger hit on anything not
 * tagged Enemy, EnemyBullet or EnemySight ends it; a hit on the player also lowers
 * CharacterControls health and shakes the camera.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	public ProjectileType theType;
	public GameObject Explosion;
	private GameObject Player;
	public float turnSpeed;
	public float moveSpeed = 25f;
	public float lifeTime = 10.0f;
	public float damage = 100f;
	
	// Use this for initialization
	void Start () {
		GetComponent<TrailRenderer>().time = lifeTime;
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(transform.position);
		if(viewportPos.x < 0 || viewportPos.x > 1 || viewportPos.y > 1 || viewportPos.y < 0)
		{
			Destroy(gameObject);	
		}
		
		if(theType == ProjectileType.homing)
		{
		Vector2 targetVector = new Vector2(Player.transform.position.x - transform.position.x, Player.transform.position.y - transform.position.y);
		
		// Slerp turns the heading deltaTime * turnSpeed of the way toward the player each frame; a
		// turnSpeed of 3 at 60 fps gives 5% per frame.
		transform.right = Vector3.Slerp(transform.right, new Vector3(targetVector.x, targetVector.y, transform.right.z), Time.deltaTime * turnSpeed);
		}
		transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
		
		
		if(transform.position.z != 0)
		{
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		}
		
		// lifeTime counts down here, so the TrailRenderer time set in Start holds the original
		// full value.
		lifeTime -= Time.deltaTime;
      	if(lifeTime <= 0)
      	{
      		if(Explosion != null)
				{
						Instantiate (Explosion, transform.position, transform.rotation);
				}
			Destroy(gameObject);
        }
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag != "Enemy" && other.gameObject.tag != "EnemyBullet" && other.gameObject.tag != "EnemySight")
		{
		if(other.gameObject.tag == "Player")
		{
		
		if(Camera.main.GetComponent<GameGUI>().shipPoints[2] >= 3)
		{
		// Once shipPoints[2] reaches 3, hits do a tenth less damage; with damage 100, the player
		// loses 90.
		other.gameObject.GetComponent<CharacterControls>().health = other.gameObject.GetComponent<CharacterControls>().health - damage * .9f;	
		}
		else
		{
		other.gameObject.GetComponent<CharacterControls>().health = other.gameObject.GetComponent<CharacterControls>().health - damage;
		}
		
		// Shake ignores calls while isShaking is true, so the flag is cleared first to force this
		// stronger shake to start.
		Camera.main.GetComponent<CameraControls>().isShaking = false; 
		Camera.main.GetComponent<CameraControls>().Shake(.75f, .01f); 
		Camera.main.GetComponent<cameraBGColorLerp>().Flash();
		
			
		}
		
		if(Explosion != null)
				{
						Instantiate (Explosion, transform.position, transform.rotation);
				}
		
		Destroy(gameObject);
		}
		
	}
}
