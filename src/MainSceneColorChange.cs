/*
 * Shows unlock state. If PlayerPrefs has the parent's name with spaces removed plus Unlocked (for
 * example, Role One gives RoleOneUnlocked), the renderer gets coloursMat and the light is switched
 * on. Otherwise it gets grayMat and the light is switched off. If either material is unassigned,
 * nothing changes.
 */
using UnityEngine;

public class MainSceneColorChange : MonoBehaviour {
	public Material coloursMat;
	public Material grayMat;
	public Light light;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey(transform.parent.name.Replace(" ",string.Empty)+"Unlocked")) //如果角色已解锁
		{
			if(coloursMat==null || grayMat == null)
			{
				return;
			}
			renderer.material = coloursMat;
			if(!light.gameObject.activeSelf)
			{
				light.gameObject.SetActive(true);
			}
			return;
		}

		if(coloursMat==null || grayMat == null)
		{
			return;
		}
		renderer.material = grayMat;
		if(light.gameObject.activeSelf)
		{
			light.gameObject.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
