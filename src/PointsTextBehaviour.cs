/*
 * Shrinks the score text's font by one each frame while it drifts upward, and destroys the text
 * once its size reaches 1.
 */
using UnityEngine;

public class PointsTextBehaviour : MonoBehaviour {

	private int textDecreaseSpeed = 1;
	private float textRiseSpeed = 0.1f;
	// Update is called once per frame
	void Update () 
	{
		this.GetComponent<GUIText>().fontSize -= textDecreaseSpeed;
		transform.position += new Vector3(0, Time.deltaTime * textRiseSpeed, 0);
			
		if(this.GetComponent<GUIText>().fontSize <= 1)
		{
			Destroy(this.gameObject);
		}
	}
}
