/*
 * Plays the parent BlockScript's whistleSound once the current role comes within 6 units.
 * isWhistle then blocks repeats for 1 s, so a role that stays close hears it about once a second.
 */
using UnityEngine;
using System.Collections;

public class DistanceJudge : MonoBehaviour {

	private bool isWhistle = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.my.currrentRole != null) {
			if(Vector3.Distance(transform.position,GameController.my.currrentRole.transform.position) < 6f && !isWhistle){
				isWhistle = true;
				StartCoroutine(WhistleSoundControl());
			}
		}
	}

	IEnumerator WhistleSoundControl(){
		transform.parent.audio.PlayOneShot (transform.parent.GetComponent<BlockScript> ().whistleSound);
		yield return new WaitForSeconds (1f);
		isWhistle = false;
	}
}
