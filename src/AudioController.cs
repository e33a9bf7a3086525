/*
 * Starts and stops the game's sounds and shows a short black panel. play creates a sound prefab
 * from Resources: either an effect picked by number or a sound picked by scene. showPanel later
 * finds that scene sound by its clone name, destroys it, and then adds the panel to the canvas.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// The names searched for carry the "(Clone)" suffix that Instantiate gives to copies made by
    /// play, so this scene mapping must match play's. When mute is set nothing is destroyed, but
    /// the panel is still shown and removed after 1.6 seconds.
    /// </summary>
    public static void showPanel()
    {
        if (Save.mute == false)
        {
            string name;
            switch (Application.loadedLevelName) // Тут проверяется в какой мы сейчас сцене
            {
                case "selectLvl":
                    name = "menuSnd(Clone)";
                    break;
                case "mainMenu":
                    name = "menuSnd(Clone)";
                    break;
                default:
                    name = "gameSnd(Clone)";
                    break;
            }
            GameObject gameSnd = GameObject.Find(name);
            GameObject.Destroy(gameSnd);
        }
        GameObject canvas = GameObject.Find("Canvas");
        GameObject blackpnl = Resources.Load("blackPnl") as GameObject;
        blackpnl = Instantiate(blackpnl, canvas.gameObject.GetComponent<Transform>(), false);
        blackpnl.GetComponent<Transform>().SetParent(canvas.GetComponent<Transform>());
        GameObject.Destroy(blackpnl, 1.6f);
    }

    public static void play(int point = 0)
    {
        GameObject canvas = GameObject.Find("Canvas");
        string name = null;
        // Point 1 picks hitSnd and 2 picks bounceSnd; the default 0 picks the scene's sound, for
        // example gameSnd in any scene other than selectLvl and mainMenu.
        if (point > 0)
        {
            switch (point)
            {
                case 1:
                    name = "hitSnd";
                    break;
                case 2:
                    name = "bounceSnd";
                    break;
            }
        }
        else
        {
            switch (Application.loadedLevelName)
            {
                case "selectLvl":
                    name = "menuSnd";
                    break;
                case "mainMenu":
                    name = "menuSnd";
                    break;
                default:
                    name = "gameSnd";
                    break;
            }
        }
        GameObject audio = Resources.Load(name) as GameObject;
        audio = Instantiate(audio, new Vector3(0, 0), Quaternion.identity);
        audio.GetComponent<AudioSource>().volume = 0.3f;
        audio.GetComponent<AudioSource>().Play();
        // Only the two effects are destroyed after 2 seconds; the scene sound stays until
        // showPanel removes it.
        if (name == "hitSnd" || name == "bounceSnd")
        {
            Destroy(audio, 2f);
        }
    }
}
