/*
 * Sets the particle scale of each direct child that has a ParticleScaler, using a level stored in
 * PlayerPrefs under the parent's tag, or level 0 when that key is absent.
 */
using UnityEngine;

public class ParticlesPMControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey(transform.parent.gameObject.tag))
		{
			int ChangeValue = PlayerPrefs.GetInt(transform.parent.gameObject.tag);
			ChangePMStateByLevel(ChangeValue);
		}
		else
		{
			ChangePMStateByLevel(0);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//改变PM值的等级
	void ChangePMStateByLevel(int level)
	{
		// Higher levels give smaller particles: 0 gives 4, 1 gives 3, 2 gives 2 and 3 gives 1. Any
		// other value leaves the scalers unchanged.
		if(level==0)
		{
			ChangeParticleSize(4f);
		}
		else if(level==1) //优并且好的情况
		{
			ChangeParticleSize(3f);
		}
		else if(level==2)//良好
		{
			ChangeParticleSize(2f);
		}
		else if(level==3)//中
		{
			ChangeParticleSize(1f);
		}
	}

	void ChangeParticleSize(float particleSize)
	{
		foreach(Transform child in transform)
		{
			if(child.GetComponent<ParticleScaler>())
			{
				child.GetComponent<ParticleScaler>().particleScale = particleSize;
			}
		}
	}

}
