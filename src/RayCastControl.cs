/*
 * Turns a touch or click into a raycast from this object's camera. Outside MainScene it only
 * records in isRaycastNGUI whether the hit was on layer 5. In MainScene, a hit on another layer
 * that is not tagged PreventCollisions selects an area through TweenPosControl. That method moves
 * the MainScene children, shows the matching label, and then either stores the area to enter or
 * shows a tip. Start sets the static my and a default "EnterWhichOneScene".
 */
using UnityEngine;

public class RayCastControl : MonoBehaviour {
	public static RayCastControl my;
	public bool isRaycastNGUI;
	
	private Vector3 touchPos;
	
	private GameObject mainSceneObj;
	public GameObject[] mainSceneFonts;//fonts
	
	public GameObject enterSceneObj;
	// Use this for initialization
	void Start () 
	{
		my = this;
		// TweenPosControl walks this object's children, so "MainScene" must exist when Start runs.
		mainSceneObj = GameObject.Find("MainScene");
		if(!PlayerPrefs.HasKey("EnterWhichOneScene"))
		{
			// Default area to enter until an unlocked one is picked.
			PlayerPrefs.SetString("EnterWhichOneScene","MeiTanFaDianZhan");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		#region touches
		if(Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
		{
			touchPos = Input.touches[0].position;
			
			RaycastHit hit;
		    // The ray is built from Input.mousePosition, not from touchPos.
		    Ray ray = camera.ScreenPointToRay (Input.mousePosition);
		    if (Physics.Raycast (ray, out hit))
		    {
				if(!Application.loadedLevelName.Equals("MainScene"))
				{
					// Layer 5 is Unity's built-in UI layer. A hit on another layer or a miss
					// clears isRaycastNGUI.
					isRaycastNGUI = hit.transform.gameObject.layer == 5;
				}
				else
				{
					if(hit.transform.gameObject.layer != 5 && !hit.transform.gameObject.tag.Equals("PreventCollisions"))
					{
						TweenPosControl(hit.transform);
					}
				}
				
		    }
			else
			{
				isRaycastNGUI = false;
			}
		}
		#endregion
		
		#region GetMouseButton
		// Runs every frame while the button is held; on MainScene an area is picked only on the
		// press itself.
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
		{
			RaycastHit hit;
		    Ray ray = camera.ScreenPointToRay (Input.mousePosition);
		    if (Physics.Raycast (ray, out hit))
		    {
				if(!Application.loadedLevelName.Equals("MainScene"))
				{
					isRaycastNGUI = hit.transform.gameObject.layer == 5;
				}
				else if(Input.GetMouseButtonDown(0))
				{
					if(hit.transform.gameObject.layer != 5 && !hit.transform.gameObject.tag.Equals("PreventCollisions"))
					{
						TweenPosControl(hit.transform);
					}
				}
				
		    }
			else
			{
				isRaycastNGUI = false;
			}
		}
		#endregion
		
	}
	
	/// <summary>
	/// Child i of MainScene pairs with mainSceneFonts[i], so the array must follow child order and
	/// be at least as long. Selection is by name: every child whose name equals the hit object's
	/// name counts as picked.
	/// </summary>
	private void TweenPosControl(Transform obj)
	{
		for(int i=0;i < mainSceneObj.transform.GetChildCount();i++)
		{
			if(!mainSceneObj.transform.GetChild(i).name.Equals(obj.name))
			{
				if(mainSceneFonts[i].gameObject.activeSelf)
				{
					mainSceneFonts[i].gameObject.SetActive(false);
				}
				
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().style = UITweener.Style.Once;
				// from is the child's current position, so a new pick in mid-tween starts from
				// where the child is now. Unpicked children move to y 205 over one second.
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().from = new Vector3(mainSceneObj.transform.GetChild(i).localPosition.x,mainSceneObj.transform.GetChild(i).localPosition.y,mainSceneObj.transform.GetChild(i).localPosition.z);
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().to = new Vector3(mainSceneObj.transform.GetChild(i).localPosition.x,205f,mainSceneObj.transform.GetChild(i).localPosition.z);
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().ResetToBeginning();
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().Toggle();
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().duration = 1;
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().PlayForward();
			}
			else
			{
				if(!mainSceneFonts[i].gameObject.activeSelf)
				{
					mainSceneFonts[i].gameObject.SetActive(true);
				}
				
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().style = UITweener.Style.Once;
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().from = new Vector3(mainSceneObj.transform.GetChild(i).localPosition.x,mainSceneObj.transform.GetChild(i).localPosition.y,mainSceneObj.transform.GetChild(i).localPosition.z);
				// The picked child rises to y 220, 15 units above the others.
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().to = new Vector3(mainSceneObj.transform.GetChild(i).localPosition.x,220f,mainSceneObj.transform.GetChild(i).localPosition.z);
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().ResetToBeginning();
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().Toggle();
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().duration = 1;
				mainSceneObj.transform.GetChild(i).GetComponent<TweenPosition>().PlayForward();
				// Shown here, then hidden again below for areas that are not unlocked.
				if(!enterSceneObj.activeSelf)
				{
					enterSceneObj.SetActive(true);
				}
				// Only these two names can be entered, and only when a key of name+"Unlocked"
				// exists. For example, picking "SenLin" with "SenLinUnlocked" stored sets
				// EnterWhichOneScene to "SenLin".
				if(mainSceneFonts[i].gameObject.name.Equals("SenLin") || mainSceneFonts[i].gameObject.name.Equals("MeiTanFaDianZhan"))
				{
					if(PlayerPrefs.HasKey(mainSceneFonts[i].gameObject.name.Replace(" ",string.Empty) + "Unlocked"))
					{
						if(!enterSceneObj.activeSelf)
						{
							enterSceneObj.SetActive(true);
						}
						
						PlayerPrefs.SetString("EnterWhichOneScene",mainSceneFonts[i].gameObject.name);
						
					}
					else
					{
						if(enterSceneObj.activeSelf)
						{
							enterSceneObj.SetActive(false);
						}
						// Level sits on the label's parent; its TipShow is called when the area is
						// not unlocked.
						mainSceneFonts[i].transform.parent.GetComponent<Level>().TipShow();
					}
					
				}
				else
				{
					// Any other name hides the enter button and shows the tip.
					if(enterSceneObj.activeSelf)
					{
						enterSceneObj.SetActive(false);
					}
					mainSceneFonts[i].transform.parent.GetComponent<Level>().TipShow();
				}
			}
		}
	}
}
