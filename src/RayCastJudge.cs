using UnityEngine;
/// <summary>
/// 物体碰撞球判定
/// </summary>
public class RayCastJudge : MonoBehaviour 
{
	/// <summary>
	/// Same UI-hit flag as RayCastControl, using a set camera; a touch counts both when it begins
	/// and when it ends.
	/// </summary>
	public static RayCastJudge my;
	private Vector3 touchPos;
	public bool isRaycastNGUI;
	
	public Camera cam;
	// Use this for initialization
	void Start () 
	{
		my = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount == 1)
		{
			if(Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Ended)
			{
				touchPos = Input.touches[0].position;
				
				RaycastHit hit;
			    Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			    if (Physics.Raycast (ray, out hit))
			    {
					// Layer 5 is the built-in UI layer; hits on other layers clear the flag.
					isRaycastNGUI = hit.transform.gameObject.layer == 5;
			    }
				else
				{
					isRaycastNGUI = false;
				}
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
	 	    Ray ray = cam.ScreenPointToRay (Input.mousePosition);
	 	    if (Physics.Raycast (ray, out hit))
	 	    {
				isRaycastNGUI = hit.transform.gameObject.layer == 5;
	 	    }
			else
			{
				isRaycastNGUI = false;
			}
		}
	}
}
