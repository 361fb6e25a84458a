/*
 * Tints tree materials yellow when their level is unlocked and grey when it is not, once at Start.
 */
using UnityEngine;

public class SenLinColorChange : MonoBehaviour {

	void Start ()
    {
        // The key is the grandparent's name without spaces plus Unlocked, e.g. Level 2 gives
        // Level2Unlocked; only objects tagged Trees are recoloured.
        if (PlayerPrefs.HasKey(transform.parent.parent.name.Replace(" ",string.Empty) + "Unlocked"))
        {
            if (gameObject.tag.Equals("Trees"))
            {
                for (int i = 0; i < renderer.materials.Length; i++)
                {
                    renderer.materials[i].color = new Color(255f / 255f, 216f / 255f, 0f / 255f, 255f / 255f);
                }
            }
        }
        else
        {
            if (gameObject.tag.Equals("Trees"))
            {
                for (int i = 0; i < renderer.materials.Length; i++)
                {
                    renderer.materials[i].color = new Color(84f / 255f, 84f / 255f, 84f / 255f, 255f / 255f);
                }
            }
        }
	}
	
	void Update ()
    {
	
	}
}
