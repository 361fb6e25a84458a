/*
 * Decides at start whether to show the opening story. On a first run, when no "BeginStory" key is
 * saved, it saves the key and shows the story page. Later runs show the begin page and load
 * MainScene after a short delay, which is also what CloseNewGuide does.
 */
using UnityEngine;

using System.Collections;

public class BeginStoryControl : MonoBehaviour {

    public GameObject BeginPageObj;
    public GameObject storyPageObj;
    public bool isReBegin = false;

	// Use this for initialization
	void Start () {

        if (isReBegin)
        {
            // Wipes every saved key, so the story shows again and the first-run checks in the
            // other scripts start over.
            PlayerPrefs.DeleteAll();
        }


	    if(!PlayerPrefs.HasKey("BeginStory"))
        {
            PlayerPrefs.SetString("BeginStory", "YES");
            BeginSceneObjControl(true);
        }
        else
        {
            BeginSceneObjControl(false);
            StartCoroutine(EnterMainScene());
            
        }
	}
	
	// Update is called once per frame
	void Update () {
	   
	}



    /// <summary>
    /// True shows the story page and hides the begin page; false does the opposite.
    /// </summary>
    void BeginSceneObjControl(bool beginFalseOrStoryTrue)
    {
      
            BeginPageObj.SetActive(!beginFalseOrStoryTrue);
            storyPageObj.SetActive(beginFalseOrStoryTrue);
       
    }


    public void CloseNewGuide()
    {
        BeginSceneObjControl(false);
        StartCoroutine(EnterMainScene());
    }

    IEnumerator EnterMainScene()
    {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("MainScene");
    }
}
