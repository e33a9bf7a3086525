/*
 * Drives the main menu. On Start it restores progress from PlayerPrefs into the static Save class,
 * starts ads once, and matches the menu music and sound button to Save.mute. Play loads the
 * level-select scene. Exit and application quit write the score and per-level entries back under
 * the keys Start reads. The sound toggle stops or plays the AudioSource on the menu music object
 * found at the end of Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenuScript : MonoBehaviour
{
    public Button soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;
    public AudioSource btnSnd;
    public Renderer shum;
    /// <summary>
    /// Menu music object found by name at the end of Start; the sound toggle and Update both use
    /// it.
    /// </summary>
    GameObject fon;

    void buttonSound()
    {
        btnSnd.Play();
    }
    void Awake()
    {
        
    }
    // Use this for initialization
    public void Start()
    {
        // No "sv" key means first run: store 0 and start with 15 empty coin slots and no
        // entered levels.
        if (PlayerPrefs.HasKey("sv") == false)
        {
            PlayerPrefs.SetInt("sv", 0);
            Save.coinsPicked = new int[15];
            // One slot per build scene minus one, matching the lvl0 to lvlN-2 keys read and
            // written below.
            Save.enteredLvls = new int[SceneManager.sceneCountInBuildSettings - 1];
        }
        else if (Save.gameStarted == true)
        {
            // Progress is reloaded only while Save.gameStarted is set, and it is cleared below, so
            // a later Start skips this branch unless the flag is set again.
            Save.data(PlayerPrefs.GetInt("sv"));
            // While Save.inGame is true, the in-memory arrays are kept rather than rebuilt from
            // PlayerPrefs.
            if (Save.inGame == false)
            {
                Save.coinsPicked = new int[15];
                Save.enteredLvls = new int[SceneManager.sceneCountInBuildSettings - 1];
                for (int i = 0; i < SceneManager.sceneCountInBuildSettings - 1; i++)
                {
                    Save.data(PlayerPrefs.GetInt("lvl" + i), i);
                }
                for (int i = 0; i < 15; i++)
                {
                    Save.coinsPicked[i] = PlayerPrefs.GetInt("coin"+i,0);
                    if (Save.coinsPicked[i] == 1)
                    {
                        Save.coins++;
                    }
                }
                Save.coins = PlayerPrefs.GetInt("coins");
            }
        }
        Save.gameStarted = false;

        if (AdmobScript.adStarted == false)
        {
            AdmobScript.StartAd();
        }

        // Find(...) == false uses Unity's object-to-bool conversion, so music starts only when
        // unmuted and no menu music object exists yet; otherwise only the sprite is set to match
        // Save.mute.
        if (Save.mute == false && GameObject.Find("menuSnd(Clone)") == false)
        {
            soundBtn.gameObject.GetComponent<Image>().sprite = soundOn;
            AudioController.play(0);
        }
        else
        {
            soundBtn.gameObject.GetComponent<Image>().sprite = Save.mute ? soundOff : soundOn;
        }
        fon = GameObject.Find("menuSnd(Clone)");
    }

    public void onClickPlay()
    {
        buttonSound();
        SceneManager.LoadScene("selectLvl");
    }

    public void onClickExit()
    {
        buttonSound();
        // Writes the same sv and lvl keys that Start reads.
        PlayerPrefs.SetInt("sv", Save.score);
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings-1; i++)
        {
            PlayerPrefs.SetInt("lvl" + i, Save.enteredLvls[i]);
        }
        PlayerPrefs.Save();

        Application.Quit();
    }
    /// <summary>
    /// Repeats the Exit save, so progress is stored even when the app closes without the Exit
    /// button.
    /// </summary>
    public void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("sv", Save.score);
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings - 1; i++)
        {
            PlayerPrefs.SetInt("lvl" + i, Save.enteredLvls[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each press flips Save.mute, stops or resumes the music on fon, then swaps the button sprite
    /// to match.
    /// </summary>
    public void onClickSound()
    {
        if (Save.mute == false)
        {
            buttonSound();
            Save.mute = true;
            fon.GetComponent<AudioSource>().Stop();
            soundBtn.gameObject.GetComponent<Image>().sprite = soundOff;
        }
        else
        {
            buttonSound();
            Save.mute = false;
            fon.GetComponent<AudioSource>().Play();
            soundBtn.gameObject.GetComponent<Image>().sprite = soundOn;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Runs every frame to keep the menu music object alive across scene loads.
        DontDestroyOnLoad(fon);

    }
}
