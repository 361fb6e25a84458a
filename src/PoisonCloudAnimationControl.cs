using UnityEngine;

/// <summary>
/// Picks at random whether this cloud plays one of animations 0 to 3 or swaps to its wood group.
/// Random.Range(1,11) yields 1 to 10, so each of ids 0 to 3 has a 20 percent chance. On 5 or 10, it
/// plays id 4 when woodGroupObj is unset; otherwise it activates woodGroupObj and fragmentObj and
/// deactivates this object.
/// </summary>
public class PoisonCloudAnimationControl : MonoBehaviour {
	public GameObject woodGroupObj;
	public GameObject fragmentObj;
	// Use this for initialization
	void Start () {
		int randomNumber = Random.Range(1,11);
		if(randomNumber==1||randomNumber==6)
		{
			GetComponent<Animator>().SetInteger("AnimationId",0);
		}
		else if(randomNumber==2||randomNumber==7)
		{
			GetComponent<Animator>().SetInteger("AnimationId",1);
		}
		else if(randomNumber==3||randomNumber==8)
		{
			GetComponent<Animator>().SetInteger("AnimationId",2);
		}
		else if(randomNumber==4||randomNumber==9)
		{
			GetComponent<Animator>().SetInteger("AnimationId",3);
		}
		else if(woodGroupObj == null)
		{
			GetComponent<Animator>().SetInteger("AnimationId",4);
		}
		else
		{
			if(woodGroupObj!=null)
			{
				woodGroupObj.SetActive(true);
			}
			
			if(fragmentObj != null)
			{
				fragmentObj.SetActive(true);
			}
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
