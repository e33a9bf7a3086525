/*
 * Checks the main menu and what carries over between sessions: progress in PlayerPrefs, music and
 * mute, Exit and quit, the select screen, ads and the Lang reader. Boot with "key=value" lines
 * stands for a later launch with a saved file, and Saved reads back what the game wrote.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstRunStartsEmptyAndLaterRunLoadsProgress()
    {
        // The -1 default would show if sv were absent, so one menu frame writes sv as 0; the
        // arrays start zeroed at 10 levels and 15 coins.
        Do("frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("sv", -1));
        Assert.Equal(new int[10], Save.enteredLvls);
        Assert.Equal(new int[15], Save.coinsPicked);
        Assert.True(Get<AudioSource>("menuSnd(Clone)").isPlaying);

        Boot("sv=300", "lvl2=1", "coin3=1", "coins=4");
        Do("frames 1");
        Assert.Equal(300, Save.score);
        Assert.Equal(1, Save.enteredLvls[2]);
        Assert.Equal(1, Save.coinsPicked[3]);
        Assert.Equal(4, Save.coins);
        ToLevel(1);
        // Leaving a level through pause keeps the picked coin, 4 to 5, but adds nothing to the
        // score, since the run never ended.
        Do("touch headpart coin", "click pause", "frames 1", "click tomenu", "frames 3");
        Assert.Equal(300, Save.score);
        Assert.Equal(5, Save.coins);
        Assert.Equal(1, Save.coinsPicked[0]);
    }

    [Fact]
    public void MenuMusicStartsUnlessMutedOrAlreadyPlaying()
    {
        Do("frames 1");
        // Reloading scene 0 while the music plays must not start a second menuSnd.
        SceneManager.LoadScene(0);
        Do("frames 2");
        Assert.Equal(1, Count("menuSnd(Clone)"));

        Boot();
        Save.mute = true;
        Do("frames 1");
        Assert.Equal(0, Count("menuSnd(Clone)"));
        Assert.Equal("soundOff", Get<Image>("Sound").sprite.name);
    }

    [Fact]
    public void PlayLoadsTheSelectScreen()
    {
        Do("frames 1", "click Play", "frames 1");
        Assert.Equal("selectLvl", Application.loadedLevelName);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        Do("frames 1", "click Sound");
        Assert.True(Save.mute);
        Assert.False(Get<AudioSource>("menuSnd(Clone)").isPlaying);
        Assert.Equal("soundOff", Get<Image>("Sound").sprite.name);
        Do("click Sound");
        Assert.False(Save.mute);
        Assert.True(Get<AudioSource>("menuSnd(Clone)").isPlaying);
        Assert.Equal("soundOn", Get<Image>("Sound").sprite.name);
    }

    [Fact]
    public void ExitAndQuitSaveProgress()
    {
        Boot("sv=250", "lvl3=1");
        Do("frames 1", "click Exit");
        Assert.True(Engine.quit);
        Assert.Equal("250", Saved("sv"));
        Assert.Equal("1", Saved("lvl3"));

        Boot();
        // Quitting inside level 4 writes the run's changes: coin3 and lvl3 for that level, one
        // coin, and sv still 0.
        ToLevel(4);
        Do("touch headpart coin", "quit");
        Assert.Equal("1", Saved("coin3"));
        Assert.Equal("1", Saved("coins"));
        Assert.Equal("1", Saved("lvl3"));
        Assert.Equal("0", Saved("sv"));
    }

    [Fact]
    public void SelectScreenKeepsTheMenuMusicUntilALevelIsChosen()
    {
        Do("frames 1", "click Play", "frames 2");
        Assert.Equal(1, Count("menuSnd(Clone)"));
        // The black panel goes under Canvas at the click; the music stops and level2 loads only
        // after the next frame.
        Do("click Level2");
        Assert.True(Find("blackPnl(Clone)").transform.parent == Find("Canvas").transform);
        Do("frames 1");
        Assert.Equal(0, Count("menuSnd(Clone)"));
        Assert.Equal("level2", Application.loadedLevelName);
    }

    [Fact]
    public void AdsStartOnceAndShowOnNavigationAndReward()
    {
        Do("frames 1");
        // Only Boot resets adStarted, so the interstitial made on the first menu frame stays
        // loaded and stays the same instance after returning to the menu.
        var inter = AdmobScript.inter;
        Do("click Play", "frames 1", "click Level1", "frames 2", "click pause", "frames 1");
        Assert.Contains("[ad shown: interstitial-id]", Output("click tomenu"));
        Assert.True(inter.IsLoaded());
        Do("frames 2");
        Assert.Same(inter, AdmobScript.inter);
        Do("click Play", "frames 1", "click Level1", "frames 2", "click Shop", "frames 1");
        Assert.Contains("[ad shown: rewarded-video-id]", Output("click reward"));
    }

    [Fact]
    public void LangReadsTheChosenLanguage()
    {
        var path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(path, "<lang><English><string name=\"play\">Play</string></English>" +
            "<Russian><string name=\"play\">Igrat</string></Russian></lang>");
        // A missing key gives an empty string; an unknown language is logged to the error stream,
        // which Errors captures without failing Dispose because the message has no "Exception".
        Assert.Equal("Igrat", new Lang(path, "Russian").getString("play"));
        Assert.Equal("", new Lang(path, "English").getString("exit"));
        new Lang(path, "German");
        Assert.Contains("The specified language does not exist: German", Errors);
        System.IO.File.Delete(path);
    }
}
