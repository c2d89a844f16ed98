/*
 * The start, which takes typed commands once the menu has started, and the main menu: play
 * through the loading screen, the options' music and sound switches kept in PlayerPrefs, the
 * scrolling credits with their sprite lines, and the two links.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the menu through console commands of the form "send menu buttonClick N". The
/// number picks the button, as the asserts after each command show.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void TheStartTakesTheReadmesFirstLinesOnTheMenu()
    {
        // Three lines are fed to Program.Main as typed input. The asserts only run once Main has
        // returned after the final "quit".
        System.Console.SetIn(new System.IO.StringReader("send menu buttonClick 1\nwait 1\nquit\n"));
        Program.Main();
        string printed = Printed();
        Assert.Contains("scene 1", printed);
        Assert.DoesNotContain("error:", printed);
    }

    [Fact]
    public void PlayShowsTheLoadingPercentThenTheCharacterSelect()
    {
        Load(0);
        // At 0.04 s the loading screen is still up, so its number ends in "%". The 1 s wait then
        // lets the load reach scene 1.
        Run("send menu buttonClick 1", "wait 0.04");
        Assert.EndsWith("%", At<Text>("loading/loadingNum").text);
        Run("wait 1");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(At("select"));
        Assert.False(At("loading").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void MusicAndSoundSwitchesFlipAndPersist()
    {
        Load(0);
        // Music is started first so that flipping the music switch has something to stop.
        SoundController.playBground(1);
        // Button 0 opens the options and button 6 flips music. Its "2" child then shows, its "1"
        // child is gone and the music source stops.
        Run("send menu buttonClick 0", "send menu buttonClick 6");
        Assert.True(At("menu/optionBoard/btnMusic/2").activeSelf);
        Assert.Null(At("menu/optionBoard/btnMusic/1"));
        Assert.False(At<AudioSource>("sound/music").isPlaying);
        Run("send menu buttonClick 7");
        Assert.True(At("menu/optionBoard/btnSound/2").activeSelf);
        // The output is cleared so the check below sees only what follows the sound switch (button
        // 7) and the board's close (button 16). Playing "victory" then prints no "sound:" line.
        Printed();
        Run("send menu buttonClick 16");
        SoundController.playSpeEffect("victory");
        Assert.DoesNotContain("sound:", Printed());

        // Resetting the engine and registering the scenes again, as a new start does, still leaves
        // both saved switches at 1.
        Engine.Reset();
        Program.RegisterScenes();
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsKeys.music));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsKeys.sound));
        Load(0);
        // With the saved switch read back, playBground(0) stays silent. The music switch restarts
        // it, and the sound switch stores 0, after which a button click prints "sound: button"
        // again.
        SoundController.playBground(0);
        Assert.False(At<AudioSource>("sound/music").isPlaying);
        Assert.False(SoundController.musicButtonClick());
        Assert.True(At<AudioSource>("sound/music").isPlaying);
        Assert.False(SoundController.effectButtonClick());
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsKeys.sound));
        SoundController.buttonClick();
        Assert.Contains("sound: button", Printed());
    }

    [Fact]
    public void CreditsScrollWithTheirSpriteLinesAndLinksOpen()
    {
        Load(0);
        // Button 4 opens the credits. The first wait lets the scroll begin, so the two readings of
        // y are taken mid-scroll.
        Run("send menu buttonClick 4", "wait 1");
        Transform text = At("menu/creditBoard/textRun").transform;
        float y = text.localPosition.y;
        Run("wait 2");
        Assert.True(text.localPosition.y > y);
        Transform lines = text.GetChild(0).GetChild(0);
        Assert.True(lines.childCount >= 3 && lines.GetChild(0).childCount > 5);
        // "#0" picks a child by position. showText adds a child under the first line holder, and a
        // tap removes it.
        Assert.Null(At("menu/creditBoard/textRun/#0/#0"));
        Run("send menu/creditBoard/textRun/#0 showText");
        Assert.NotNull(At("menu/creditBoard/textRun/#0/#0"));
        Run("tap menu/creditBoard/textRun/#0");
        Assert.Null(At("menu/creditBoard/textRun/#0/#0"));
        Run("send menu buttonClick 5", "send menu buttonClick 16");
        Assert.Null(At("menu/creditBoard"));

        Printed();
        Run("send menu buttonClick 2", "send menu buttonClick 3");
        Assert.Equal(2, Printed().Split('\n').Count(l => l.StartsWith("open url: https://")));
    }
}
