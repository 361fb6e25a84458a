/*
 * On first launch, meaning there is no "EnvironmentSystem" key, it stores that key and hides the
 * UI and daily bonus. It then starts the sky at grey 170 with the clouds at half scale and
 * animates toward a darker look before fading the UI in. On later launches it sets the final sky
 * colour and cloud fading directly from uILogic.GetPMPercent().
 */
using UnityEngine;
using System.Collections;

public class EnvironmentSystemControl : MonoBehaviour {

	public GameObject UIRootObj;
	public GameObject dailyBonusObj;
	public GameObject skyBoxObj;
	private float colorValue;
	private float scaleValue = 0.5f;
	public UILogic uILogic;

	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("EnvironmentSystem")) {
			PlayerPrefs.SetString("EnvironmentSystem","YES");
			if(!PlayerPrefs.HasKey("EnvironmentFading")){
				PlayerPrefs.SetFloat("EnvironmentFading",0);
			}
			PlayerPrefs.SetFloat("EnvironmentSkyBox",170);
			colorValue = PlayerPrefs.GetFloat("EnvironmentSkyBox");
			skyBoxObj.renderer.material.color = new Color(colorValue / 255,colorValue / 255,colorValue / 255,1);
			if(UIRootObj.activeSelf){
				UIRootObj.SetActive(false);
			}
			if(dailyBonusObj.activeSelf){
				dailyBonusObj.SetActive(false);
			}
			transform.GetChild(0).GetComponent<CS_Cloud>().Fading = PlayerPrefs.GetFloat("EnvironmentFading");
			transform.GetChild(0).GetComponent<CS_Cloud>().VerticalShadingInfluence = 1f;
			transform.GetChild(0).localScale = Vector3.one * scaleValue;
			StartCoroutine(EnvironmentSystemChange());
		} else {
			// Maps the percent linearly from 170 at 0 down to 40 at 1. For example, 0.5 gives 105.
			// The value is divided by 255 to get a Color channel.
			colorValue = (1 - uILogic.GetPMPercent()) * 130 + 40;
			Debug.Log("EnvironmentSkyBox" + colorValue);
			skyBoxObj.renderer.material.color = new Color(colorValue / 255,colorValue / 255,colorValue / 255,1);
			if(!UIRootObj.activeSelf){
				UIRootObj.SetActive(true);
			}
			if(!dailyBonusObj.activeSelf){
				dailyBonusObj.SetActive(true);
			}
			UIRootObj.GetComponent<UIPanel>().alpha = 1;
			// Full percent gives 0.22, which is the same Fading threshold that ends the
			// first-launch animation.
			transform.GetChild(0).GetComponent<CS_Cloud>().Fading = uILogic.GetPMPercent() * 0.22f;
			Debug.Log("EnvironmentFading" + uILogic.GetPMPercent() * 0.22f);
			transform.GetChild(0).GetComponent<CS_Cloud>().VerticalShadingInfluence = 0.5f;
			transform.GetChild(0).localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Each 0.05 s step darkens the sky by 5 and adds 0.01 to Fading. It stops when colorValue
	/// reaches 40 or Fading reaches 0.22. With Fading starting at 0, that is about 22 steps,
	/// leaving colorValue near 60 and scaleValue near 1. Shading drops by 0.1 per step until it is
	/// no longer above 0.5.
	/// </summary>
	IEnumerator EnvironmentSystemChange(){
		yield return new WaitForSeconds (0.5f);
		while (colorValue > 40 && transform.GetChild(0).GetComponent<CS_Cloud>().Fading < 0.22f) {
			colorValue -= 5f;
			skyBoxObj.renderer.material.color = new Color(colorValue / 255,colorValue / 255,colorValue / 255,1);
			transform.GetChild(0).GetComponent<CS_Cloud>().Fading += 0.01f;
			if(transform.GetChild(0).GetComponent<CS_Cloud>().VerticalShadingInfluence > 0.5f){
				transform.GetChild(0).GetComponent<CS_Cloud>().VerticalShadingInfluence -=0.1f;
			}
			if(scaleValue < 1f){
				scaleValue += 0.0225f;
				transform.GetChild(0).localScale = Vector3.one * scaleValue;
			}
			yield return new WaitForSeconds(0.05f);
		}
		StartCoroutine (UIRootObjAlphaControl ());
	}

	/// <summary>
	/// Raises alpha by 0.1 every 0.1 s until it reaches 1. dailyBonusObj is shown when alpha equals
	/// 0.2f by exact comparison after a wait.
	/// </summary>
	IEnumerator UIRootObjAlphaControl(){
		UIRootObj.SetActive (true);
		UIRootObj.GetComponent<UIPanel>().alpha = 0;
		while (UIRootObj.GetComponent<UIPanel>().alpha < 1) {
			UIRootObj.GetComponent<UIPanel>().alpha += 0.1f;
			yield return new WaitForSeconds(0.1f);
			if(UIRootObj.GetComponent<UIPanel>().alpha == 0.2f){
				dailyBonusObj.SetActive (true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
