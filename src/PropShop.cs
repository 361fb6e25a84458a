/*
 * Sells props for gold kept in PlayerPrefs. UpdatePropNum copies the "Prop1", "Prop2"... counts
 * into the numText labels and shows only positive counts. BuyProp finds a prop by propId and
 * checks its price against "GameGold". If the gold is enough, it raises the count and deducts the
 * price; if not, it shows a not-enough-gold tip beside that prop. The NumTween methods replay a
 * scale tween on one count label.
 */
using UnityEngine;
using System.Collections;

public class PropShop : MonoBehaviour {
	public Prop[] props;
	private Prop currentProp;
	private int CurrentGold;
	
	public UILabel[] numText;
	
	public GameObject GoldIsNotEnoughObj;
	public TweenScale[] numTweenScale;
	
	void Start () {
		UpdatePropNum();
	}
	
	/// <summary>
	/// Label i maps to key "Prop"+(i+1), so numText[2] shows "Prop3". Missing keys are stored as 0,
	/// so later reads find them.
	/// </summary>
	public void UpdatePropNum()
	{
		for(int i = 0; i < numText.Length; i++)
		{
			if(PlayerPrefs.HasKey("Prop" + (i + 1).ToString()))
			{
				numText[i].text = PlayerPrefs.GetInt("Prop" + (i + 1).ToString()).ToString(); 
				if(System.Convert.ToInt32(numText[i].text) > 0)
				{
					if(!numText[i].gameObject.activeSelf)
					{
						numText[i].gameObject.SetActive(true);
					}
				}
				else
				{
					if(numText[i].gameObject.activeSelf)
					{
						numText[i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				PlayerPrefs.SetInt("Prop" + (i + 1).ToString(),0);
				numText[i].text = "0";
				if(numText[i].gameObject.activeSelf)
				{
					numText[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	void Update () {
	
	}
	
	public void BuyPropFengDeZhuFu()
	{
		BuyProp(1);
	}
	
	public void BuyPropHuDun()
	{
		BuyProp(2);
	}
	
	public void BuyPropTianDiFangHu()
	{
		BuyProp(3);
	}
	
	public void BuyProp(int propId)
	{
		
		foreach(Prop item in props)
		{
			if(item.propId == propId)
			{
				currentProp = item;
				break;
			}
		}
		
		// When "GameGold" is absent, the amount comes from UILogic.primaryGold on the scene's
		// camera object.
		if(PlayerPrefs.HasKey("GameGold"))
		{
			CurrentGold = PlayerPrefs.GetInt("GameGold");
		}
		else
		{
			CurrentGold = GameObject.Find("/SelectScene/Main Camera").GetComponent<UILogic>().primaryGold;
		}
		
		if(CurrentGold >= currentProp.propPrice)
		{
			// UpdatePropNum stores 0 for missing keys, so after Start this branch handles ids up
			// to numText.Length. The analytics calls are made only in this branch.
			if(PlayerPrefs.HasKey("Prop"+propId))
			{
				int propNum = PlayerPrefs.GetInt("Prop"+propId);
				propNum++;
				PlayerPrefs.SetInt("Prop"+propId,propNum);
				
				PlayerPrefs.SetInt("GameGold",PlayerPrefs.GetInt("GameGold") - currentProp.propPrice);
				
				//买道具1：风之祝福   买道具2：护盾    买道具3：天地防护
				if(propId == 1)
				{
					// Reports an item name, a count of 1 and a fixed amount for each id.
					Umeng.GA.Buy("buywindblessing", 1, 100);
					
				}
				else if(propId == 2)
				{
					Umeng.GA.Buy("buyshield", 1, 200);
				}
				else if(propId == 3)
				{
					Umeng.GA.Buy("buyinvincibleprotection", 1, 600);
				}
			}
			else
			{
				PlayerPrefs.SetInt("Prop"+propId,1);
				PlayerPrefs.SetInt("GameGold",PlayerPrefs.GetInt("GameGold") - currentProp.propPrice);
			}
		}
		else
		{
			if(!GoldIsNotEnoughObj.gameObject.activeSelf)
			{
				GoldIsNotEnoughObj.SetActive(true);
			}
			// Indexes props by propId - 1, which assumes props is ordered by id starting at 1.
			StartCoroutine(TipShow(props[propId - 1].transform));
		}
	}
	
	/// <summary>
	/// Moves the tip from x 149 at the prop's height up by 26 units, then hides it after two
	/// seconds.
	/// </summary>
	IEnumerator TipShow(Transform trans)
	{
		GoldIsNotEnoughObj.GetComponent<TweenPosition>().from = new Vector3(149,trans.localPosition.y,trans.localPosition.z);
		GoldIsNotEnoughObj.GetComponent<TweenPosition>().to = new Vector3(149,trans.localPosition.y + 26,trans.localPosition.z);
		GoldIsNotEnoughObj.GetComponent<TweenPosition>().ResetToBeginning();
		GoldIsNotEnoughObj.GetComponent<TweenPosition>().Play();
		yield return new WaitForSeconds(2);
		if(GoldIsNotEnoughObj.gameObject.activeSelf)
		{
			GoldIsNotEnoughObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Label indexes: 0 here, 1 for HuDunNumTween, 2 for WuDiFangHuNumTween.
	/// </summary>
	public void FengDeZhuFuNumTween()
	{
		NumTextTweenScale(numTweenScale[0]);
	}
	
	public void WuDiFangHuNumTween()
	{
		NumTextTweenScale(numTweenScale[2]);
	}
	
	public void HuDunNumTween()
	{
		NumTextTweenScale(numTweenScale[1]);
	}
	
	private void NumTextTweenScale(TweenScale tweenScale)
	{
		StartCoroutine(TweenScaleControl(tweenScale));
	}
	
	/// <summary>
	/// After 0.3 seconds the scale is forced back to one, so the label ends at normal size whatever
	/// the tween's end value.
	/// </summary>
	IEnumerator TweenScaleControl(TweenScale tweenScale)
	{
		tweenScale.ResetToBeginning();
		tweenScale.Play();
		yield return new WaitForSeconds(.3f);
		tweenScale.gameObject.transform.localScale = Vector3.one;
	}
}
