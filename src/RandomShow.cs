/*
 * Keeps its object with a one-in-two chance and gives it a rotated fragment clone as a child;
 * otherwise it deactivates itself.
 */
using UnityEngine;

public class RandomShow : MonoBehaviour 
{
	
	public GameObject fragmentObj;
	
	void Start () 
	{
		// The int overload excludes the upper bound, so ranNum is 1 or 2.
		int ranNum = Random.Range(1, 3);
		if(ranNum == 1)
		{
			if(fragmentObj)
			{
				GameObject fragmentClone = Instantiate(fragmentObj) as GameObject;
				fragmentClone.transform.parent = transform;
				fragmentClone.transform.localPosition = Vector3.zero;
				fragmentClone.transform.localScale = Vector3.one;
				fragmentClone.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
				
			}
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	
	void Update () 
	{
		
	}
}
