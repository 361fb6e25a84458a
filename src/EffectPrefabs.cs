using UnityEngine;

/// <summary>
/// Prefab registry read from the main camera by DestroySelectObj.
/// </summary>
public class EffectPrefabs : MonoBehaviour {

	public GameObject woodPrefabDisappearObj;
	public GameObject coalPrefabDisappearObj;
	public GameObject EffectParentObj;
	public GameObject chuangSongMenEffectObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
