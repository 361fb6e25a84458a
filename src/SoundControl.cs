/*
 * Turns an attached AudioSource or UIPlaySound on or off from the Music or Sound key in
 * PlayerPrefs, chosen by soundType, and writes 1 (on) for a missing key. Awake caches the
 * components first; the update then runs on every enable and again in Start.
 */
using UnityEngine;
using System;

public class SoundControl : MonoBehaviour {

    public SourceType soundType;
    private AudioSource audioSource;
    private UIPlaySound uIPlaySound;

    void Awake()
    {
        if(GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
        if(GetComponent<UIPlaySound>())
        {
            uIPlaySound = GetComponent<UIPlaySound>();
        }
        
    }
    void Start()
    {
        // Objects tagged BackgrounMusic fade their volume to 0.2 over 3 s when Music is nonzero.
        if (gameObject.tag.Equals("BackgrounMusic"))
        {
            if (Convert.ToBoolean(PlayerPrefs.GetInt("Music")))
            {
                TweenVolume.Begin(gameObject, 3f, 0.2f);
            }
               
        }

        UpdateMusicAndSound();
    }
    void OnEnable()
    {
        UpdateMusicAndSound();
    }

    public void UpdateMusicAndSound()
    {
        switch (soundType)
        {
            case SourceType.背景音乐:
                if (audioSource != null)
                {
                    if (!PlayerPrefs.HasKey("Music"))
                    {
                        PlayerPrefs.SetInt("Music", 1);
                    }

                    //is the setting panel settings
                    audioSource.enabled = Convert.ToBoolean(PlayerPrefs.GetInt("Music"));
                }
                break;
            // Under the 音效 type, both components follow the Sound key: any nonzero value enables
            // them and 0 disables them.
            case SourceType.音效:
                if (uIPlaySound != null)
                {
                    if (!PlayerPrefs.HasKey("Sound"))
                    {
                        PlayerPrefs.SetInt("Sound", 1);
                    }
                    uIPlaySound.enabled = Convert.ToBoolean(PlayerPrefs.GetInt("Sound"));
                }
                if (audioSource != null)
                {
                    if (!PlayerPrefs.HasKey("Sound"))
                    {
                        PlayerPrefs.SetInt("Sound", 1);
                    }
                    audioSource.enabled = Convert.ToBoolean(PlayerPrefs.GetInt("Sound"));
                }
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }
}
