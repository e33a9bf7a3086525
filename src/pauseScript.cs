/*
 * Pause control for a level: onPauseclick only flips paused, and Update applies it every frame by
 * setting Time.timeScale and swapping which buttons and overlay are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class pauseScript : MonoBehaviour
{
    public bool paused;
    public Button pause;
    public GameObject dark;
    public GameObject pose;
    public GameObject repeat;
    public GameObject tomenu;
    public Sprite pauseBtn;
    public Sprite playBtn;

    public void onPauseclick()
    {
        if (paused == false)
            paused = true;
        else
            paused = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (paused == false)
        {
            // Reset to 1 on every unpaused frame, so this overrides any other timeScale change.
            Time.timeScale = 1;
            pause.gameObject.GetComponent<Image>().sprite = pauseBtn;
            dark.SetActive(false);
            pose.gameObject.SetActive(true);
            tomenu.gameObject.SetActive(false);
            repeat.gameObject.SetActive(false);
        }
        else
        {
            pause.gameObject.GetComponent<Image>().sprite = playBtn;
            // Zero freezes scaled time, but Update still runs, so the next press can resume play.
            Time.timeScale = 0;
            dark.SetActive(true);
            tomenu.gameObject.SetActive(true);
            pose.gameObject.SetActive(false);
            repeat.gameObject.SetActive(true);
        }
    }
}
