/*
 * Shield prop. UseProp sets StaticPropertyScript.isUseHuDun and spends one Prop2 when at least one
 * is stored. It then attaches an effect tagged HuDunEffect to GameController's current role, plays
 * the effect's sound if enabled and shows both masks. Unlike the speed prop, this class has no
 * timer, and nothing in it clears the flag or hides the masks. Awake fades the button in over
 * about a second.
 */
using UnityEngine;
using System.Collections;

public class PropDataHuDun : Prop
{
	public GameObject HuDunMaskObj;
	public GameObject effect;
	public GameObject WuDiFangHuMaskObj;
	public override void UseProp()
	{
		if(gameObject.GetComponent<UIButton>())
		{
			gameObject.GetComponent<UISprite>().color = Color.white;
		}

		StaticPropertyScript.isUseHuDun = true;

		if(PlayerPrefs.HasKey("Prop2"))
		{
			int propNum = PlayerPrefs.GetInt("Prop2");
			if(propNum>=1)
			{
				propNum--;
				PlayerPrefs.SetInt("Prop2",propNum);
			}
		}

		GameObject effectClone = GameObject.Instantiate(effect,GameController.my.currrentRole.transform.position,Quaternion.identity) as GameObject;
		effectClone.transform.parent = GameController.my.currrentRole.transform;
		// Quaternion.EulerAngles takes radians, but a zero vector gives the identity rotation
		// either way.
		effectClone.transform.localRotation = Quaternion.EulerAngles(Vector3.zero);
		effectClone.transform.localPosition = new Vector3(-0.04f,0f,-0.25f);

		effectClone.tag = "HuDunEffect";
		if(effectClone.GetComponent<AudioSource>().enabled)
		{
			effectClone.GetComponent<AudioSource>().Play();
		}

		if(!WuDiFangHuMaskObj.activeSelf)
		{
			WuDiFangHuMaskObj.SetActive(true);
		}

		if(!HuDunMaskObj.activeSelf)
		{
			HuDunMaskObj.SetActive(true);
		}
	}

	public override void Awake()
	{
		base.Awake();
		StartCoroutine(ColorGradual());
	}

	IEnumerator ColorGradual()
	{
		gameObject.GetComponent<UISprite>().alpha=0;
		while(gameObject.GetComponent<UISprite>().alpha < 1)
		{
			gameObject.GetComponent<UISprite>().alpha += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
