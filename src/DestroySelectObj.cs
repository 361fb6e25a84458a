/*
 * Removes obstacles that enter this trigger, but only those whose tag matches the case picked by
 * dynamicObstaclesType. Car and PoisonCloud objects are simply destroyed after a short delay. Coal
 * and Wood objects lose their collider, get a spin-and-shrink tween from DynamicObjEndAction, are
 * destroyed after 0.4 s, and spawn a particle effect from the EffectPrefabs component on the main
 * camera. Start must run before any trigger so that effectPrefabs is set.
 */
using UnityEngine;

public class DestroySelectObj : MonoBehaviour {

	public DynamicObstaclesType dynamicObstaclesType;
	private EffectPrefabs effectPrefabs;

	// Use this for initialization
	void Start () {
		effectPrefabs = Camera.main.GetComponent<EffectPrefabs> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		switch (dynamicObstaclesType) {
		case DynamicObstaclesType.汽车:
			if(other.tag.Equals("Car")){
				Destroy(other.gameObject,1f);
			}
			break;
		case DynamicObstaclesType.煤炭:
			if(other.tag.Equals("Coal")){
				// Turning off the collider stops this object from firing further trigger events
				// during the 0.4 s before it is destroyed.
				other.transform.GetComponent<SphereCollider>().enabled = false;
				DynamicObjEndAction(other.transform.gameObject);
				Destroy(other.gameObject,0.4f);
				// A delayed Destroy leaves the object in place until the delay ends, so its
				// position can still be read here for the effect.
				InstantiateDisappearEffect(effectPrefabs.coalPrefabDisappearObj,other.gameObject);
			}
			break;
		case DynamicObstaclesType.雾霾气团:
			if(other.tag.Equals("PoisonCloud")){
				Destroy(other.gameObject,0.1f);
			}
			break;
		// This case matches no tag, so a trigger in this mode does nothing.
		case DynamicObstaclesType.开采车:
			break;
		case DynamicObstaclesType.木材:
			if(other.tag.Equals("Wood")){
				other.transform.GetComponent<BoxCollider>().enabled = false;
				DynamicObjEndAction(other.transform.gameObject);
				Destroy(other.gameObject,0.4f);
				InstantiateDisappearEffect(effectPrefabs.woodPrefabDisappearObj,other.gameObject);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Both TweenRotation and TweenScale must already be on obj. The rotation loops between -90 and
	/// 90 degrees every 0.15 s. The scale shrinks to 0.1 (0.5 for Wood) over 0.3 s, which ends
	/// before the 0.4 s destroy.
	/// </summary>
	void DynamicObjEndAction(GameObject obj){
		TweenRotation tweenRotation = obj.GetComponent<TweenRotation> ();
		tweenRotation.enabled = true;
		tweenRotation.from = new Vector3 (0f, -90f, 0f);
		tweenRotation.to = new Vector3 (0f, 90f, 0f);
		tweenRotation.duration = 0.15f;
		tweenRotation.style = UITweener.Style.Loop;

		TweenScale tweenScale = obj.GetComponent<TweenScale> ();
		tweenScale.enabled = true;
		tweenScale.from = obj.transform.localScale;
		if (!obj.tag.Equals ("Wood")) {
			tweenScale.to = Vector3.one * 0.1f;
		} else {
			tweenScale.to = Vector3.one * 0.5f;
		}
		tweenScale.duration = 0.3f;
	}

	/// <summary>
	/// Plays the particle system on the clone and on each direct child, so every child needs a
	/// ParticleSystem. AutoDestory is added to the clone, which is parented under EffectParentObj.
	/// </summary>
	void InstantiateDisappearEffect(GameObject effectObj,GameObject obj){
		GameObject effectClone = Instantiate (effectObj, obj.transform.position, Quaternion.identity) as GameObject;
		effectClone.transform.position = obj.transform.position;
		effectClone.transform.localScale = Vector3.one;
		effectClone.transform.parent = effectPrefabs.EffectParentObj.transform;
		effectClone.AddComponent<AutoDestory> ();
		effectClone.GetComponent<ParticleSystem> ().Play ();
		if (effectClone.transform.childCount > 0) {
			foreach(Transform child in effectClone.transform){
				child.GetComponent<ParticleSystem>().Play();	
			}
		}
	}
}
