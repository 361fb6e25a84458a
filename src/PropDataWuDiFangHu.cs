/*
 * Runs a timed prop. UseProp uses up one stored "Prop3" count, raises
 * StaticPropertyScript.isUseWuDiFangHu, attaches a tagged effect to the current role, and shows
 * the masks, the sphere and the countdown. Update then steps the count once per scaled second.
 * After the count passes zero, it hides those objects, clears the flag and destroys the tagged
 * effect children. Awake fades the prop's own sprite in.
 */
using UnityEngine;
using System.Collections;

public class PropDataWuDiFangHu : Prop {
	public GameObject WuDiFangHuMaskObj;
	/// <summary>
	/// Gates Update's countdown. UseProp sets it, and it is cleared when the count runs out.
	/// </summary>
	private bool isStart = false;
	/// <summary>
	/// Real time of the last countdown tick. Update compares against it so the count steps once per
	/// second.
	/// </summary>
	private float currentTime;
	
	public UILabel countDownTip;
	//剩余时间
	private int timeRemaining = 5;
	
	public GameObject HuDunMaskObj;
	
	public GameObject effect;
	

	
	public GameObject litterSphereObj;
	
	public override void UseProp ()
	{
		if(gameObject.GetComponent<UIButton>())
		{
			gameObject.GetComponent<UISprite>().color = Color.white;
		}
		
		StaticPropertyScript.isUseWuDiFangHu = true;
		// Resetting to 5 here means a repeated use restarts the full count.
		timeRemaining = 5;
		
		if(countDownTip.transform.parent.GetComponent<UISprite>())
		{
			countDownTip.transform.parent.GetComponent<UISprite>().enabled = true;
			countDownTip.transform.parent.GetComponent<UISprite>().fillAmount = 1;
		}
		
		countDownTip.text = timeRemaining.ToString();
		// The stored count is lowered only when it is at least 1. A missing key or a zero leaves
		// PlayerPrefs untouched, but the effect still runs.
		if(PlayerPrefs.HasKey("Prop3"))
		{
			int propNum = PlayerPrefs.GetInt("Prop3");
			if(propNum >= 1)
			{
				propNum--;
				PlayerPrefs.SetInt("Prop3",propNum);
			}
		}
		
		GameObject effectClone = Instantiate(effect,GameController.my.currrentRole.transform.position,Quaternion.identity) as GameObject;
		effectClone.transform.parent = GameController.my.currrentRole.transform;
		// Update looks for this tag among the role's children to destroy the effect when the count
		// ends.
		effectClone.tag = "WuDiFangHuEffect";
		if(effectClone.GetComponent<AudioSource>().enabled)
		{
			effectClone.GetComponent<AudioSource>().Play();
		}
		if(!countDownTip.gameObject.activeSelf)
		{
			countDownTip.gameObject.SetActive (true);
		}
		
		if(!litterSphereObj.activeSelf)
		{
			litterSphereObj.SetActive(true);
		}
		
		// Starting mark for Update's first one-second interval.
		currentTime = Time.realtimeSinceStartup;
		isStart = true;
		if(!WuDiFangHuMaskObj.activeSelf)
		{
			WuDiFangHuMaskObj.SetActive(true);
		}
		
		if(!HuDunMaskObj.activeSelf)
		{
			HuDunMaskObj.SetActive(true);
		}
	}
	
	public override void Awake ()
	{
		base.Awake ();
		StartCoroutine(ColorGradual());
	}
	
	/// <summary>
	/// Fades in over about one second. Alpha starts at 0 and rises by 0.1 every 0.1 seconds until
	/// it reaches 1.
	/// </summary>
	IEnumerator ColorGradual()
	{
		gameObject.GetComponent<UISprite>().alpha = 0;
		while(gameObject.GetComponent<UISprite>().alpha < 1)
		{
			gameObject.GetComponent<UISprite>().alpha += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		if(isStart)
		{
			if(countDownTip.transform.parent.GetComponent<UISprite>())
			{
				// Scaled deltaTime at 0.2 per second empties a full fill in 5 seconds, matching
				// the count of 5.
				countDownTip.transform.parent.GetComponent<UISprite>().fillAmount -= 0.2f * Time.deltaTime;
			}
			// The real time since the mark is multiplied by timeScale, so with timeScale 0 it stays
			// 0 and the countdown halts while paused.
			if((Time.realtimeSinceStartup - currentTime) * Time.timeScale > 1f)
			{
				currentTime = Time.realtimeSinceStartup;
				
				// Trace from 5: the ticks show 4, 3, 2, 1, 0, and the tick after 0 ends the
				// effect. So it lasts about six seconds, while the fill is empty after five.
				if(timeRemaining > 0)
				{
					timeRemaining--;
				}
				else
				{
					isStart = false;
					if(countDownTip.gameObject.activeSelf)
					{
						countDownTip.gameObject.SetActive (false);
					}
					if(WuDiFangHuMaskObj.activeSelf)
					{
						WuDiFangHuMaskObj.SetActive(false);
					}
					if(HuDunMaskObj.activeSelf)
					{
						HuDunMaskObj.SetActive(false);
					}
					StaticPropertyScript.isUseWuDiFangHu = false;
					if(GameController.my.currrentRole.transform.GetChildCount() > 0)
					{
						// Destroy takes effect at the end of the frame, so removing children here
						// does not disturb the loop over the transform.
						foreach(Transform child in GameController.my.currrentRole.transform)
						{
							if(child.gameObject.tag.Equals("WuDiFangHuEffect"))
							{
								Destroy(child.gameObject);
							}
						}
					}
					
					if(litterSphereObj.activeSelf)
					{
						litterSphereObj.SetActive(false);
					}
					
					if(countDownTip.transform.parent.GetComponent<UISprite>())
					{
						countDownTip.transform.parent.GetComponent<UISprite>().enabled = false;
					}
				}
				// Also runs on the final tick, when the label has already been hidden.
				countDownTip.text = timeRemaining.ToString();
			}
		}
	}
}
