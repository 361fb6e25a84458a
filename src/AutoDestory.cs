using UnityEngine;

public class AutoDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
	   // Objects tagged "TwoSecond" live for 2 seconds. Every other object is removed after 1
	   // second.
	   if(!gameObject.tag.Equals("TwoSecond")){
        Destroy(gameObject,1f);
       }else{
         Destroy(gameObject,2f);
       } 

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
