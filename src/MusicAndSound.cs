using UnityEngine;

/// <summary>
/// PlayerController finds the RoleRun child of the root MusicAndSound object by path.
/// </summary>
public class MusicAndSound : MonoBehaviour {
	public GameObject woodSound;
	public GameObject coalSound;
	public GameObject poisonCloudSound;
	public GameObject carSound;
	public GameObject roleRun;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
