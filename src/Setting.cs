/*
 * Keeps the settings panel's sound and music toggles in step with the Sound and Music keys in
 * PlayerPrefs, where 1 means on and 0 off. Init runs on Start and writes 1 for any missing key.
 * SetSound and SetMusic flip the stored value, and SetMusic also enables or disables the main
 * scene's background AudioSource.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

    public GameObject soundObj;
    public GameObject musicObj;
    public GameObject mainSceneBgMusicObj;

	void Start ()
    {
        Init();
	}

    void Update()
    {

    }

    /// <summary>
    /// loading the last setting
    /// </summary>
    private void Init()
    {
        // startsActive is the inverse of the stored value: on (1, including a freshly written
        // default) sets it false, and any other value sets it true.
        if(!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundObj.GetComponent<UIToggle>().startsActive = false;
        }
        else if(PlayerPrefs.GetInt("Sound")==1)
        {
            soundObj.GetComponent<UIToggle>().startsActive = false;
          
        }
        else
        {
            soundObj.GetComponent<UIToggle>().startsActive = true;
        }

        if(!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
            musicObj.GetComponent<UIToggle>().startsActive = false;
        }
        else if(PlayerPrefs.GetInt("Music")==1)
        {
            musicObj.GetComponent<UIToggle>().startsActive = false;
           
        }
        else
        {
            musicObj.GetComponent<UIToggle>().startsActive = true;
        }
    }

    public void SetSound()
    {
        // Does nothing when the key is missing; otherwise 1 becomes 0 and any other value becomes
        // 1.
        if(PlayerPrefs.HasKey("Sound"))
        {
            if(PlayerPrefs.GetInt("Sound")==1)
            {
                PlayerPrefs.SetInt("Sound", 0);
                soundObj.GetComponent<UIToggle>().startsActive = true;
              
            }
            else
            {
                PlayerPrefs.SetInt("Sound", 1);
                soundObj.GetComponent<UIToggle>().startsActive =false;
            
            }
           
        }
    }
    public void SetMusic()
    {
        if(PlayerPrefs.HasKey("Music"))
        {
            if(PlayerPrefs.GetInt("Music")==1)
            {
                PlayerPrefs.SetInt("Music", 0);
                musicObj.GetComponent<UIToggle>().startsActive = true;
                // SetSound touches no audio component; SoundControl reads the Sound key when it
                // updates.
                mainSceneBgMusicObj.GetComponent<AudioSource>().enabled = false;
            }
            else
            {
                PlayerPrefs.SetInt("Music", 1);
                musicObj.GetComponent<UIToggle>().startsActive = false;
                mainSceneBgMusicObj.GetComponent<AudioSource>().enabled = true;
            }
        }
    }
}
