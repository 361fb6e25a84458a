/*
 * In Start, if this object is active, creates one lockObj as a child at a fixed local position and
 * rotation with 0.8 scale.
 */
using UnityEngine;

public class LockControl : MonoBehaviour {
	public GameObject lockObj;

	// Use this for initialization
	void Start () {
		if(gameObject.activeSelf)//先判断切换视图是否显示，然后在生成锁头模型
		{
			GameObject lockClone = Instantiate (lockObj,Vector3.zero,Quaternion.identity) as GameObject;
			lockClone.transform.parent = transform;
			lockClone.transform.localPosition = new Vector3(2.63f,1,-3.4f);
			lockClone.transform.localScale = Vector3.one * 0.8f;
			lockClone.transform.localRotation = Quaternion.Euler(new Vector3(-23.8f,-44.3f,-0.0089f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
