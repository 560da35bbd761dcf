/*
 * A trigger on a child object adds meteors and enemies that enter it to the parent's
 * EnemyHealth.NearbyObjects and removes them when they leave.
 */
using UnityEngine;

public enum ProjectileType
{
    normal,
    homing,
}

public class enemySight : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Meteor" || other.gameObject.tag == "Enemy"){
			// The Contains check keeps an object from being listed twice.
			if(!transform.parent.GetComponent<EnemyHealth>().NearbyObjects.Contains(other.gameObject)){
				transform.parent.GetComponent<EnemyHealth>().NearbyObjects.Add(other.gameObject);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(other.gameObject.tag == "Meteor" || other.gameObject.tag == "Enemy"){
			if(transform.parent.GetComponent<EnemyHealth>().NearbyObjects.Contains(other.gameObject)){
				transform.parent.GetComponent<EnemyHealth>().NearbyObjects.Remove(other.gameObject);
			}
		}
	}
}
