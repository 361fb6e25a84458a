using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-aims every frame so it keeps facing Camera.main as either one moves.
		transform.LookAt (Camera.main.transform);
	}
}
