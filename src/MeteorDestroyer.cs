/*
 * Destroys a meteor once its viewport position leaves the range 0 to 1 on either axis, first
 * removing it from the Spawner's meteors list.
 */
using UnityEngine;

public class MeteorDestroyer : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		Vector2 CamPos = Camera.main.WorldToViewportPoint(transform.position);
				
		if(CamPos.x > 1  || CamPos.x < 0 || CamPos.y > 1 || CamPos.y < 0)
		{
			if(Camera.main.GetComponent<Spawner>().meteors.Contains(this.gameObject))
			{
				Camera.main.GetComponent<Spawner>().meteors.Remove(this.gameObject);
			}
			Destroy(this.gameObject);
		}
	}
}
