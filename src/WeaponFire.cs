/*
 * Recomputes weapon stats each frame from shipPoints on the main camera's GameGUI and reloads once
 * the magazine is empty. Fire, called from elsewhere, spawns a volley only when no reload is
 * running and fireRate seconds have passed since the last one.
 */
using UnityEngine;

public class WeaponFire : MonoBehaviour {


	public GameObject Bullet;
	public float magSize;
	public float numberOfBulletsInMag = 0;
	public float reloadTime;
	public float reloadTimer; 
	float bulletSpread = 3.0f;
	public float bulletDamage = 100.0f;
	public float fireRate;
	float fireTimer;
	public int numberOfBulletsFired;
	public float bulletRange;
	public bool isReloading = false;
	public float explosiveBulletRange;

	void Start () {
		// Start runs before the first Update recalculates magSize, so the first magazine uses the
		// inspector value.
		numberOfBulletsInMag = magSize;
	}
	
	void Update () {

		// shipPoints[1] = 2 gives magSize 14 and damage 110, and shipPoints[3] = 5 gives a 1.5 s
		// reload and 0.4 s between shots.
		magSize = 10 + Camera.main.GetComponent<GameGUI>().shipPoints[1] * 2;
		reloadTime = 2 - (Camera.main.GetComponent<GameGUI>().shipPoints[3] * 0.1f);
		fireRate = 0.5f - (Camera.main.GetComponent<GameGUI>().shipPoints[3] * 0.02f);
		bulletDamage = 100 + Camera.main.GetComponent<GameGUI>().shipPoints[1] * 5;
		fireTimer += Time.deltaTime;
		// Volleys of 2 or 3 can take the count below zero, which this <= test also catches.
		if (numberOfBulletsInMag <= 0) {
			isReloading = true;

		}

		if (isReloading == true){
						reloadTimer += Time.deltaTime;
						if (reloadTimer >= reloadTime){
								reloadTimer = 0;
								numberOfBulletsInMag = magSize;
								isReloading = false;
						}
				}
		
	}

	public void Fire(){
		if (isReloading == false) {
			if (fireTimer >= fireRate) {
				fireTimer = 0.0f;
				numberOfBulletsFired = 1;
				// shipPoints[3] of 0 to 2 fires 1 bullet, 3 to 5 fires 2, and 6 or more fires 3.
				if (Camera.main.GetComponent<GameGUI>().shipPoints[3] < 6 &&
				    Camera.main.GetComponent<GameGUI>().shipPoints[3] >= 3)
				{
					numberOfBulletsFired = 2;
				}
				if (Camera.main.GetComponent<GameGUI>().shipPoints[3] >= 6)
				{
					numberOfBulletsFired = 3;
				}

				// Below 3 points, explosiveBulletRange is left unchanged and keeps its inspector
				// or earlier value.
				if (Camera.main.GetComponent<GameGUI>().shipPoints[1] >= 3 &&
				    Camera.main.GetComponent<GameGUI>().shipPoints[1] < 6)
				{
					explosiveBulletRange = 2.5f;
				}
				if (Camera.main.GetComponent<GameGUI>().shipPoints[1] >= 6)
				{
					explosiveBulletRange = 5f;
				}
				for (int i = 0; i < numberOfBulletsFired; i++)  
				{
					// The spread rotates about the world z axis, the 2D view axis.
					Quaternion orientation = Quaternion.AngleAxis(Random.Range(-bulletSpread, bulletSpread), Vector3.forward);
					GameObject newBullet = Instantiate(Bullet, transform.position, orientation * transform.rotation) as GameObject;
					newBullet.GetComponent<BulletBehavioud>().lifeTime = bulletRange;
					newBullet.GetComponent<BulletBehavioud>().damage = bulletDamage;
					newBullet.GetComponent<BulletBehavioud>().explosiveRange = explosiveBulletRange;
				}
				numberOfBulletsInMag -= numberOfBulletsFired;
				Camera.main.GetComponent<CameraControls>().Shake(0.15f, 0.01f);
			}
		}
	}
}
