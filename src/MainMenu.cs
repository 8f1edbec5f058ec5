using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    GameManager gm;
    public GameObject stopCanvas;
    public List<AudioSource> playingAudio = new List<AudioSource>();

    public void PlayGame()
    {
        gm.setStartPhase();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Resumes only the sources that Update paused, leaving stopped ones silent.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1;
        stopCanvas.SetActive(false);
        foreach (AudioSource source in playingAudio)
        {
            source.UnPause();
        }
    }

    public void Retry()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Start is called before the first frame update
    void Start()
    {
        gm = GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Pausing is blocked in the menu stage, and the end screen also counts as that stage;
            // while already paused, the sources kept for Continue stay as they are.
            if(gm.status != Enums.gameStage.menu && !stopCanvas.activeSelf)
            {
                playingAudio.Clear();
                foreach (AudioSource source in Camera.main.GetComponentsInChildren<AudioSource>())
                {
                    if (source.isPlaying)
                    {
                        playingAudio.Add(source);
                        source.Pause();
                    }
                }
                stopCanvas.SetActive(true);
                Time.timeScale = 0;
            }
        }
    }
}
