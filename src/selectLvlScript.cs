using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select screen: keeps the menu music going and loads the level a button picks.
/// </summary>
public class selectLvlScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // As in the menu: no second copy when "menuSnd(Clone)" survives from the menu.
        if (Save.mute == false && GameObject.Find("menuSnd(Clone)") == false)
        {
            AudioController.play(0);
        }
    }

    /// <summary>
    /// Called by the level buttons with the level's build index.
    /// </summary>
    public void onClickLevel(int level)
    {
        AudioController.showPanel();
        SceneManager.LoadScene(level);
    }
}
