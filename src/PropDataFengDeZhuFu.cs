/*
 * Timed speed-boost prop. UseProp spends one Prop1, sets the player's moveSpeed to 16 and doubles
 * the role's animation speed. It also attaches a tagged effect to GameController's current role
 * and shows the countdown, sphere and mask. Update counts down once per real second scaled by
 * timeScale. On the tick after the count reaches 0, it undoes all of this and sets moveSpeed to
 * 12. StaticPropertyScript.isUseFengDeZhuFu is true while the boost runs.
 */
using System.Collections;
using UnityEngine;

public class PropDataFengDeZhuFu : Prop
{

	public UILabel countDownTip;
	/// <summary>
	/// Seconds shown on countDownTip; each UseProp resets this to 5.
	/// </summary>
	private int timeRemaining = 5;
	float currentTime;
	bool isStart=false;
	public GameObject FengDeZhuFuMaskObj;
	public GameObject effect;
	public GameObject litterSphereObj;

	public override void Start()
	{	
		base.Start();
	}

	public override void UseProp()
	{
		if(gameObject.GetComponent<UIButton>())
		{
			gameObject.GetComponent<UISprite>().color = Color.white;
		}

		StaticPropertyScript.isUseFengDeZhuFu = true;
		timeRemaining = 5;
		countDownTip.text = timeRemaining.ToString();
		if(countDownTip.transform.parent.GetComponent<UISprite>())
		{
			countDownTip.transform.parent.GetComponent<UISprite>().enabled = true;
			countDownTip.transform.parent.GetComponent<UISprite>().fillAmount = 1;
		}

		if(PlayerPrefs.HasKey("Prop1"))
		{
			int propNum = PlayerPrefs.GetInt("Prop1");
			// The stored count never drops below 0, and a use with no stock left still applies the
			// boost.
			if(propNum >0)
			{
				propNum--;
				PlayerPrefs.SetInt("Prop1",propNum);
			}
		}

		PlayerController.my.RoleSpeedController(1.6f);

		GameObject effectClone = GameObject.Instantiate(effect,GameController.my.currrentRole.transform.position,Quaternion.identity) as GameObject;
		effectClone.transform.parent = GameController.my.currrentRole.transform;
		effectClone.transform.localPosition = new Vector3(1.55f,-1.4f,0);
		effectClone.transform.localRotation = Quaternion.Euler(Vector3.zero);
		effectClone.tag = "FengDeZhuFuEffect";

		if(effectClone.GetComponent<AudioSource>().enabled)
		{
			effectClone.GetComponent<AudioSource>().Play();
		}

		if(!countDownTip.gameObject.activeSelf)
		{
			countDownTip.gameObject.SetActive(true);
		}

		if(!litterSphereObj.activeSelf)
		{
			litterSphereObj.SetActive(true);
		}
		currentTime = Time.realtimeSinceStartup;
		isStart = true;

		if(!FengDeZhuFuMaskObj.activeSelf)
		{
			FengDeZhuFuMaskObj.SetActive(true);
		}

		GameController.my.currrentRole.transform.GetChild(0).GetComponent<Animator>().speed = 2;
	}

	public override void Awake()
	{
		base.Awake();
		StartCoroutine(ColorGradual());
	}

	/// <summary>
	/// Fades the button in from alpha 0, adding 0.1 every 0.1 seconds of scaled time, about one
	/// second in all.
	/// </summary>
	IEnumerator ColorGradual()
	{
		gameObject.GetComponent<UISprite>().alpha=0;
		while(gameObject.GetComponent<UISprite>().alpha < 1)
		{
			gameObject.GetComponent<UISprite>().alpha += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public override void Update()
	{
		base.Update();
		if(isStart)
		{
			if(countDownTip.transform.parent.GetComponent<UISprite>())
			{
				// Drains at 0.2 per second, so the fill goes from 1 to 0 in about 5 seconds.
				countDownTip.transform.parent.GetComponent<UISprite>().fillAmount-= 0.2f*Time.deltaTime;
			}

			// The time since the mark is multiplied by timeScale: at 1 it ticks once per real
			// second, and at 0 it never ticks.
			if((Time.realtimeSinceStartup- currentTime)*Time.timeScale >1)
			{
				currentTime = Time.realtimeSinceStartup;
				// Ticks take the count from 5 down to 0, and the sixth tick ends the boost, so it
				// lasts about 6 seconds at timeScale 1.
				if(timeRemaining>0)
				{
					timeRemaining--;
				}
				else
				{
					isStart = false;
					GameController.my.currrentRole.transform.GetChild(0).GetComponent<Animator>().speed = 1;
				
					if(countDownTip.gameObject.activeSelf)
					{
						countDownTip.gameObject.SetActive(false);
					}
				
					PlayerController.my.RoleSpeedController(1.2f);

					if(FengDeZhuFuMaskObj.activeSelf)
					{
						FengDeZhuFuMaskObj.SetActive(false);
					}

					StaticPropertyScript.isUseFengDeZhuFu = false;

					// Destroys every child of the current role tagged FengDeZhuFuEffect, including
					// the clone made in UseProp.
					if(GameController.my.currrentRole.transform.GetChildCount() >0 )
					{
						foreach(Transform child in GameController.my.currrentRole.transform)
						{
							if( child.gameObject.tag.Equals("FengDeZhuFuEffect") )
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
				// This runs on every tick, so the label ends up showing 0 when the boost finishes.
				countDownTip.text = timeRemaining.ToString();
			}

		}
	}
}
