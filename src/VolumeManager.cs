/*
 * Ties a Toggle to a saved mute flag. Turning it off pauses the playing audio sources under the
 * main camera and remembers them; turning it on resumes just those.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VolumeManager : MonoBehaviour
{
    Toggle tg;

    public List<AudioSource> playing = new List<AudioSource>();
    void Awake()
    {
        tg = GetComponent<Toggle>();
        tg.onValueChanged.AddListener((a) => valueChangeTrigger());
    }

    private void OnEnable()
    {
        updateToggle();
    }

    public void valueChangeTrigger()
    {
        // Stored inverted: the toggle being on saves muted as 0, and an unset key reads 0, so
        // sound starts on.
        PlayerPrefs.SetInt("muted", (tg.isOn)?0:1);
        if (!tg.isOn)
        {
           
            playing.Clear();
            foreach (var aud in Camera.main.GetComponentsInChildren<AudioSource>())
            {
                if (aud.isPlaying)
                {
                    playing.Add(aud);
                    aud.Pause();
                }
            }
        
        }
        else
        {
            foreach (var aud in playing)
            {
                aud.UnPause();
            }
        }
    }

    private void updateToggle()
    {
        // Setting isOn to a different value fires onValueChanged, so enabling also applies the
        // saved state through valueChangeTrigger.
        tg.isOn = PlayerPrefs.GetInt("muted") == 0;
    }
}
