/*
 * Wanders toward random on-screen points at depth 10 from the camera, steering by slerping its
 * forward axis. It picks a new target every 10 seconds or within 2 units of the current one.
 */
using UnityEngine;

public class ScreenSaverEnemy : MonoBehaviour {

	private Vector3 RandomPosition;
	private float moveSpeed;
	private float turnSpeed;
	private float timeSinceLastGotNewPos;
	private float NewPosTime = 10.0f;
	// Use this for initialization
	void Start () 
	{
		GetNewPos();
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeSinceLastGotNewPos += Time.deltaTime;
		if(timeSinceLastGotNewPos >= NewPosTime)
		{
			GetNewPos();
		}
		
		Vector2 Direction = new Vector2(RandomPosition.x - transform.position.x, RandomPosition.y - transform.position.y);
		float magnitude = Direction.magnitude;
		
		// A higher turnSpeed closes more of the angle each frame.
		transform.right = Vector3.Slerp(transform.right, new Vector3(Direction.x, Direction.y, transform.right.z), Time.deltaTime * turnSpeed);
		transform.position += transform.right * (Time.deltaTime * moveSpeed);
		
		if(magnitude <= 2)
		{
			GetNewPos();
		}	
	}
	
	void GetNewPos()
	{
		RandomPosition = Camera.main.ViewportToWorldPoint(new Vector3(Random.value, Random.value, 10));
	
		// Integer Random.Range excludes its upper bound, so speed is 5 to 14 and turnSpeed is 1 to
		// 4.
		moveSpeed = Random.Range(5 ,15);
		turnSpeed = Random.Range(1, 5);

		timeSinceLastGotNewPos = 0;
	}
}
