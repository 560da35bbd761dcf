using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float LifeTime = 3f;
	
	// Use this for initialization
	void Start () {
	
        // The lifetime is fixed in Start, so changing LifeTime later has no effect.
        Destroy(this.gameObject, LifeTime);    
	
    }
}
