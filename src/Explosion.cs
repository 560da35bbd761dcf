/*
 * Grows a circular trigger and its particle lifetime from ExplosionRadius, so a radius of 40 gives
 * 2 s. While the radius is positive, the trigger damages enemies and destroys enemy bullets, and
 * it ignores the player and player bullets.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public float ExplosionRadius;
	public float ExplosionDamage;
	
	// Update is called once per frame
	void Update () 
	{
		if(ExplosionRadius >0)
		{
			this.GetComponent<CircleCollider2D>().radius = this.ExplosionRadius;
			this.GetComponent<ParticleSystem>().startLifetime = (this.ExplosionRadius / 20);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag != "Player" && other.gameObject.tag != "PlayerBullet")
		{
			if(ExplosionRadius > 0)
			{
				if(other.gameObject.tag == "Enemy")
				{
					other.gameObject.GetComponent<EnemyHealth>().Health -= ExplosionDamage;
				}
		
				if(other.gameObject.tag == "EnemyBullet")
				{
					Destroy(other.gameObject);
				}
			}
		}
	}
	

}
