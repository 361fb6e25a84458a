/*
 * Spawns a stream of moving obstacles along one lane, from laneStart toward laneEnd, and parents
 * them under parentObj. Init places one obstacle at once. Update then spawns another whenever more
 * than moveGap seconds have passed since the last spawn. SpeedControl sets speed and gap by
 * picking a band from GameController.my.curDistance. Lanes tagged DynamicObstaclesIgnore differ:
 * their obstacles grow in with a TweenScale, get a disappear effect from the EffectPrefabs on the
 * main camera, and keep the speed and gap chosen in Init.
 */
using UnityEngine;
[System.Serializable]
public class Lane
{
	public GameObject laneTrans;
	public int laneChance;
}
public class LaneScript : MonoBehaviour {
	public GameObject laneStart;  //Starting position of object
	public GameObject laneEnd; //finish position of object
	public GameObject[] movingObjs;
	public Vector2 moveSpeed;
	float speed;
	public Vector2 moveTimeGap;
	float moveGap;
	public bool RandomDirection=false;
	/// <summary>
	/// Time.time of the most recent spawn, which Update compares against moveGap.
	/// </summary>
	float currentTime=0;
	public GameObject parentObj;

	EffectPrefabs effectPrefabs;
	// Use this for initialization
	void Start () {
	Init();
	}

	void Init()
	{
		effectPrefabs = Camera.main.GetComponent<EffectPrefabs>();

		// These draws are always replaced at the SpeedControl call below, because every branch
		// there sets both speed and moveGap.
		speed =  Random.Range(moveSpeed.x,moveSpeed.y);
		moveGap = Random.Range(moveTimeGap.x,moveTimeGap.y);

		currentTime = Time.time;

		// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
		// can be picked.
		GameObject obstacle = Instantiate (movingObjs[Random.Range(0,movingObjs.Length)]) as GameObject;
		// Only this first obstacle can be a resized Coal; obstacles spawned in Update are always
		// tinted instead.
		if(obstacle.transform.tag.Equals("Coal"))
		{
			ChangeSize(obstacle);
		}
		else
		{
			ChangeColor(obstacle);
		}

		SpeedControl (GameController.my.curDistance);

		obstacle.GetComponent<DynamicObstacleMoving>().SetMovingSpeed(speed);
		obstacle.transform.position = laneStart.transform.position;
		obstacle.transform.LookAt(laneEnd.transform);
		obstacle.transform.parent = parentObj.transform;
				
				DynamicObjInitAction(obstacle);

				// Non-ignore lanes move the first obstacle 30 to 70 units ahead along the facing
				// set by LookAt, so it starts partway down the lane rather than at laneStart.
				if(!transform.tag.Equals("DynamicObstaclesIgnore"))
					obstacle.transform.Translate(Vector3.forward*Random.Range(30f,70f));

				if(transform.tag.Equals("DynamicObstaclesIgnore"))
				{
					InstatiateEffect(obstacle);
				}


	}
	
	// Update is called once per frame
	void Update () {

		if(Time.time - currentTime > moveGap)
		{
			currentTime = Time.time;
			GameObject obstacle = Instantiate (movingObjs[Random.Range(0,movingObjs.Length)]) as GameObject;
				ChangeColor(obstacle);

			// Only non-ignore lanes re-read the distance band on each spawn, so their speed rises
			// and their gap shrinks as curDistance grows.
			if(!transform.tag.Equals("DynamicObstaclesIgnore"))
				SpeedControl (GameController.my.curDistance);

			obstacle.GetComponent<DynamicObstacleMoving>().SetMovingSpeed(speed);
			obstacle.transform.position = laneStart.transform.position;
			obstacle.transform.LookAt(laneEnd.transform);
			obstacle.transform.parent = parentObj.transform;

			DynamicObjInitAction(obstacle);

			if(transform.tag.Equals("DynamicObstaclesIgnore"))
			{
				InstatiateEffect(obstacle);
			}
		}
	}

	void DynamicObjInitAction(GameObject obj)
	{
		// For Coal or Wood on ignore lanes, the tween grows the object from 0.1 of unit scale to
		// its current localScale over 0.3 seconds.
		if(obj.tag.Equals("Coal")||obj.tag.Equals("Wood"))
		{
			if(transform.tag.Equals("DynamicObstaclesIgnore"))
			{
				TweenScale effectObj = obj.transform.gameObject.GetComponent<TweenScale>();
				effectObj.enabled=true;
				effectObj.from = Vector3.one*0.1f;
				effectObj.to = obj.transform.localScale;
				effectObj.duration = 0.3f;
				effectObj.Play();
			}
		}
	}
	void InstatiateEffect(GameObject obj)
	{
		GameObject objPrefab;
		if(obj.tag.Equals("Wood"))
		{
			objPrefab = effectPrefabs.woodPrefabDisappearObj;
		}
		else if(obj.tag.Equals("Coal"))
		{
			objPrefab = effectPrefabs.coalPrefabDisappearObj;
		}
		else
		{
			objPrefab = effectPrefabs.woodPrefabDisappearObj;
		}

		GameObject effectClone = Instantiate (objPrefab,Vector3.zero,Quaternion.identity) as GameObject;
		Vector3 effectPosition = obj.transform.position;
		// The effect sits 2 units below the obstacle, and AutoDestory is added to every clone.
		effectPosition.y=obj.transform.position.y-2;
		effectClone.transform.position = effectPosition;
		effectClone.transform.localScale = Vector3.one;
		effectClone.transform.parent = effectPrefabs.EffectParentObj.transform;
		effectClone.AddComponent<AutoDestory>();
		if(effectClone.GetComponent<ParticleSystem>())
		{
			effectClone.GetComponent<ParticleSystem>().Play();
		}

		if(effectClone.transform.childCount>0)
		{
			// Iterating a Transform visits direct children only, so particle systems deeper in the
			// hierarchy are not started here.
			foreach(Transform child in effectClone.transform)
			{
				if(child.GetComponent<ParticleSystem>())
				{
					child.GetComponent<ParticleSystem>().Play();
				}
			}
		}
	}

	void ChangeColor(GameObject obj)
	{
		// Int Random.Range gives 100 to 254, so each channel lies between about 0.39 and 0.996.
		// Only the children's materials are tinted, not the root's.
		Color tint = new Color(Random.Range(100,255)/255.0f,Random.Range(100,255)/255.0f,Random.Range(100,255)/255.0f,1);
		foreach(Transform child in obj.transform)
		{
			if(child.renderer.material)
			{
				child.renderer.material.color = tint;
			}
		}
	}

	void ChangeSize(GameObject obj)
	{
		// Each axis is drawn separately, so coal can be scaled unevenly, from 0.3 to 0.8 per axis.
		obj.transform.localScale = new Vector3(Random.Range(0.3f,0.8f),Random.Range(0.3f,0.8f),Random.Range(0.3f,0.8f));
	}

	/// <summary>
	/// The bands use strict greater-than. For example, 9000 falls in the over-8000 band, giving a
	/// speed of 17 to 19 and a gap of 3 to 5 seconds, while exactly 500 falls through to the
	/// slowest band.
	/// </summary>
	void SpeedControl(int currentDistance)
	{
		if(currentDistance>15000)
		{
			speed = Random.Range(22f,24f);
			moveGap = Random.Range (1f,2f);
			moveSpeed = new Vector2(22,24);
			moveTimeGap = new Vector2(1,2);
		}
		else if(currentDistance>10000)
		{
			speed = Random.Range(20f,22f);
			moveGap = Random.Range (2f,4f);
			moveSpeed = new Vector2(20,22);
			moveTimeGap = new Vector2(2,4);
		}
		else if(currentDistance>8000)
		{
			speed = Random.Range(17f,19f);
			moveGap = Random.Range (3f,5f);
			moveSpeed = new Vector2(17,19);
			moveTimeGap = new Vector2(3,5);
		}
		else if(currentDistance>5000)
		{
			speed = Random.Range(14f,16f);
			moveGap = Random.Range (4f,6f);
			moveSpeed = new Vector2(14,16);
			moveTimeGap = new Vector2(4,6);
		}
		else if(currentDistance>2000)
		{
			speed = Random.Range(11f,13f);
			moveGap = Random.Range (5f,7f);
			moveSpeed = new Vector2(11,13);
			moveTimeGap = new Vector2(5,7);
		}
		else if(currentDistance>500)
		{
			speed = Random.Range(8f,10f);
			moveGap = Random.Range (6f,7f);
			moveSpeed = new Vector2(8,10);
			moveTimeGap = new Vector2(6,7);
		}
		else
		{
			speed = Random.Range(5f,7f);
			moveGap = Random.Range (7f,10f);
			moveSpeed = new Vector2(5,7);
			moveTimeGap = new Vector2(7,10);
		}
	}
}
