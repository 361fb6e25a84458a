/*
 * Base class for props, with virtual lifecycle hooks and UseProp. Start stores a count of 0 for
 * each of Prop1 to Prop3 not yet in PlayerPrefs and leaves existing counts untouched.
 */
using UnityEngine;

public class Prop:MonoBehaviour
{
	public int propId;
	public int propPrice;
	public string propName;
	public virtual void Awake()
	{

	}
	public virtual void Start()
	{
		for(int i=0;i<3;i++)
		{
			if(!PlayerPrefs.HasKey("Prop"+(i+1)))
			{
				PlayerPrefs.SetInt("Prop"+(i+1),0);
			}
		}
	}

	public virtual void UseProp()
	{
		
	}

	public virtual void Update()
	{

	}
	public virtual void OnEnable()
	{

	}
}
