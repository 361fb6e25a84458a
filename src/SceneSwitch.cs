/*
 * Loads scenes by name through Application.LoadLevel; each public loader first sets Time.timeScale
 * to 1 so the new scene runs at normal speed.
 */
using UnityEngine;

public class SceneSwitch : MonoBehaviour {

    public static SceneSwitch my;

	void Start () {
        // The static my field points at the most recently started instance and is null before any
        // Start.
        my = this;
	}
	
	void Update () {
	
	}
    private void EnterNextScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
    public void EnterSelfScene()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void EnterMainScene()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainScene");
    }
    public void EnterAdventureSceneCoal()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MeiTanFaDianZhan");
    }
    public void EnterAdventureSceneForest()
    {
        Time.timeScale = 1;
        Application.LoadLevel("SenLin");
    }
}
