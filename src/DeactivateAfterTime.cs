using UnityEngine;

public class DeactivateAfterTime : MonoBehaviour {
	
	private float activeTimer = 0;
	
	public float activeDuration = 3;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//so the flashers are only active for a certain time and not spam fog of war
		if(gameObject.activeSelf)
		{
		activeTimer = activeTimer + Time.deltaTime;
		
			// The timer resets before deactivating, so the object gets a full duration each time
			// it is reactivated.
			if(activeTimer >= activeDuration)
			{
			activeTimer = 0;
			gameObject.SetActive(false);	
			}
		}
	}
}
