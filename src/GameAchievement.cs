/*
 * Maps a PM value to one of six bands: above 260 up to 300, above 200, above 150, above 100, above
 * 50, and 50 or below. Values above 300 match no band. For a given band it either hides
 * achievement UI entries or grants that band's one-time gold award. my is set in Awake as a static
 * handle. Awards add to the "GameGold" PlayerPrefs value, and the UILogic on this GameObject then
 * refreshes the gold display.
 */
using UnityEngine;
using System.Collections;

public class GameAchievement : MonoBehaviour {

	public GameObject[] achievementObjs;
	public static GameAchievement my;
	public GameObject[] achievementUIObjs;
	public GameObject achievementEffect;

	/// <summary>
	/// Indexed by band, with 0 for the 260–300 band and 5 for 50 or below.
	/// </summary>
	private int[] gameAchievementAwardNum = new int[6]{200,500,900,1400,2000,2700};

	void Awake () {
		my = this;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// For example, PMValue 180 falls in band 3, so entries 0, 1 and 2 are hidden.
	/// </summary>
	public void UpdateGameAchievementPage(float PMValue){
		if (PMValue <= 300 && PMValue > 260) {
			GameObjShowControl(1);		
		}
		if (PMValue <= 260 && PMValue > 200) {
			GameObjShowControl(2);
		}
		if (PMValue <= 200 && PMValue > 150) {
			GameObjShowControl(3);
		}
		if (PMValue <= 150 && PMValue > 100) {
			GameObjShowControl(4);
		}
		if (PMValue <= 100 && PMValue > 50) {
			GameObjShowControl(5);		
		}
		if (PMValue <= 50) {
			GameObjShowControl(6);	
		}
	}

	/// <summary>
	/// Only hides entries with index below num and never reactivates any entry, so an entry stays
	/// hidden once hidden.
	/// </summary>
	void GameObjShowControl(int num){
		for (int i = 0; i < achievementUIObjs.Length; i++) {
			if (i < num) {
				if (achievementUIObjs [i].activeSelf) {
					achievementUIObjs [i].SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Only the band matching PMValue fires, and each title pays once, since its PlayerPrefs key is
	/// stored with the award.
	/// </summary>
	public void CalculateGameAchievement(float PMValue){
		if (PMValue <= 300 && PMValue > 260) {
			StartCoroutine(AchievementTipControl("HuanBaoXiaoZiTitle",0,gameAchievementAwardNum[0]));
		}
		if (PMValue <= 260 && PMValue > 200) {
			StartCoroutine(AchievementTipControl("HuanBaoZhiYuanZheTitle",1,gameAchievementAwardNum[1]));
		}
		if (PMValue <= 200 && PMValue > 150) {
			StartCoroutine(AchievementTipControl("HuanBaoDaRenTitle",2,gameAchievementAwardNum[2]));
		}
		if (PMValue <= 150 && PMValue > 100) {
			StartCoroutine(AchievementTipControl("HuanBaoWeiShiTitle",3,gameAchievementAwardNum[3]));
		}
		if (PMValue <= 100 && PMValue > 50) {
			StartCoroutine(AchievementTipControl("HuanBaoYingXiongTitle",4,gameAchievementAwardNum[4]));
		}
		if (PMValue <= 50) {
			StartCoroutine(AchievementTipControl("HuanBaoDaShiTitle",5,gameAchievementAwardNum[5]));
		}
	}

	/// <summary>
	/// When the title key already exists, the coroutine ends without doing anything. If there is no
	/// GameGold key yet, the base is UILogic.primaryGold. For example, PMValue 120 gives index 3
	/// and adds 1400. The tip object is shown with an effect at scale 5 and hidden again after 2 s.
	/// </summary>
	IEnumerator AchievementTipControl(string title,int achievementTipInt,int awardCoin){
		if (!PlayerPrefs.HasKey (title)) {
			if(PlayerPrefs.HasKey("GameGold")){
				int gold = PlayerPrefs.GetInt("GameGold");
				gold += awardCoin;
				PlayerPrefs.SetInt("GameGold",gold);
			}else{
				PlayerPrefs.SetInt("GameGold",awardCoin + this.transform.GetComponent<UILogic>().primaryGold);
			}  
			PlayerPrefs.SetString(title,"Yes");
			if (!achievementObjs [achievementTipInt].activeSelf) {
				achievementObjs [achievementTipInt].SetActive (true);
			}
			if(achievementEffect != null){
				GameObject effectClone = Instantiate(achievementEffect,Vector3.zero,Quaternion.identity) as GameObject;
				effectClone.AddComponent<AutoDestory>();
				effectClone.transform.parent = achievementObjs[achievementTipInt].transform;
				effectClone.transform.localScale = Vector3.one * 5;
				effectClone.transform.localPosition = Vector3.zero;
				effectClone.transform.GetComponent<ParticleSystem>().Play();
			} 
			// Set before UpdateGameGold runs.
			StaticPropertyScript.dynamicNumAddInt = 100;
			this.transform.GetComponent<UILogic>().UpdateGameGold();
			yield return new WaitForSeconds(2f);
			if(achievementObjs [achievementTipInt].activeSelf){
				achievementObjs [achievementTipInt].SetActive(false);
			}
		}
	}
}
