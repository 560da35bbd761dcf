/*
 * Moves a player bullet along its local forward axis each frame and removes it once it leaves the
 * main camera's view or its lifetime ends. A trigger hit on anything not tagged Player,
 * PlayerBullet or EnemySight damages an Enemy, spawns the optional explosion with this bullet's
 * range and damage, removes an EnemyBullet it meets, and destroys this bullet.
 */
using UnityEngine;

public class BulletBehavioud : MonoBehaviour {
	public GameObject Explosion;
	public float explosiveRange;
	private float moveSpeed = 25f;
	public float lifeTime = 10.0f;
	public float damage = 100f;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, lifeTime);
		// The trail's time matches lifeTime, so trail segments stay visible for the bullet's whole
		// life.
		GetComponent<TrailRenderer>().time = lifeTime;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(transform.position);
		// Viewport coordinates run from 0 to 1 inside the view, so x = 1.02 means the bullet has
		// passed the right edge.
		if(viewportPos.x < 0 || viewportPos.x > 1 || viewportPos.y > 1 || viewportPos.y < 0)
		{
			Destroy(gameObject);	
		}
		
		transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
		
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		if(other.gameObject.tag != "Player" && other.gameObject.tag != "PlayerBullet" && other.gameObject.tag != "EnemySight")
		{
		if(other.gameObject.tag =="Enemy")
		{
			other.gameObject.GetComponent<EnemyHealth> ().Health = other.gameObject.GetComponent<EnemyHealth>().Health - damage;	
		}
		
		if(Explosion != null)
		{
				GameObject explosion =Instantiate (Explosion, transform.position, transform.rotation) as GameObject;
				explosion.GetComponent<Explosion>().ExplosionRadius = explosiveRange;
				explosion.GetComponent<Explosion>().ExplosionDamage = damage;
		}
			
			if(other.gameObject.tag =="EnemyBullet")
			{
				Destroy (other.gameObject);
			}
		
		
		Destroy(gameObject);
		}
	}
}
