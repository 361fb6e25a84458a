using UnityEngine;

public class DynamicObstacleMoving : MonoBehaviour {

	public float moveSpeed = 10f; 

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		// Translate is in local space, so obstacles move along their own forward axis.
		transform.Translate (Vector3.forward * moveSpeed * Time.deltaTime);
		if (this.transform.tag.Equals ("Coal")) {
			// Adds one degree per frame, so the coal's spin speed depends on frame rate.
			transform.Rotate (Vector3.forward);
		}
	}

	public void SetMovingSpeed(float speed){
		moveSpeed = speed;
	}
}
