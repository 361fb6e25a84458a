using UnityEngine;

public class InstantiateCSM : MonoBehaviour {
	public GameObject chuanSongMenObj;
	// Use this for initialization
	void Start () {
		GameObject chuanSongMenClone = Instantiate (chuanSongMenObj,Vector3.zero,Quaternion.identity) as GameObject;
		// Parenting happens first so the zero local position lands on this object, not the world
		// origin.
		chuanSongMenClone.transform.parent = transform;
		chuanSongMenClone.transform.localPosition = Vector3.zero;
		chuanSongMenClone.transform.localScale = Vector3.one * 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
