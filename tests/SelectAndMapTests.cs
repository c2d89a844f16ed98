/*
 * The character select (browse the 7 worms both ways with wrap-around, back, confirm)
 * and the level map (buttons locked, open or done by progress with their numbers, the camera on the
 * highest open level and turned by a drag, an open level starting its battle, back and options).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SelectAndMapTests : GameTest
{
    /// <summary>
    /// Worms are found by the names in Shared.Fighters, so the checks follow that list's order.
    /// </summary>
    static string worm(int i)
    {
        return Shared.Fighters[i].name;
    }

    [Fact]
    public void BrowsesTheWormsBothWaysThenConfirmsOrGoesBack()
    {
        Load(1);
        Assert.NotNull(At("select/wormName/" + worm(0)));
        // Button 2 steps back from worm 0 and wraps to index 6. Only the shown worm's name and
        // model exist, so worm 0's are gone.
        Run("send select buttonClick 2");
        Assert.NotNull(At("select/wormName/" + worm(6)));
        Assert.NotNull(At("worms/" + worm(6)));
        Assert.Null(At("select/wormName/" + worm(0)));
        Assert.Null(At("worms/" + worm(0)));
        // Two steps forward go from 6 to 0 and then to 1, which shows the forward wrap too.
        Run("send select buttonClick 3", "send select buttonClick 3");
        Assert.NotNull(At("select/wormDescript/" + worm(1)));
        Assert.NotNull(At("select/wormAbility/" + worm(1)));
        // Button 4 confirms: playerIndex becomes the shown worm, 1, and the map, scene 2, loads.
        Run("send select buttonClick 4", "wait 1");
        Assert.Equal(1, gameControll.playerIndex);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Load(1);
        Run("send select buttonClick 0");
        Assert.NotNull(At("select/optionBoard"));
        // Button 5 closes the options board and button 1 goes back to the menu, scene 0.
        Run("send select buttonClick 5", "send select buttonClick 1", "wait 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MapShowsProgressAimsAtTheOpenLevelAndStartsIt()
    {
        // With level_open at 12, level 11 counts as done and 12 as open. The open level's number
        // is drawn as digit sprites, two for 12, with no third.
        PlayerPrefs.SetInt("level_open", 12);
        Load(0);
        Load(2);
        Run("wait 0.2");
        Assert.NotNull(At("list_btn/11/done"));
        Assert.Null(At("list_btn/11/nomal"));
        Assert.NotNull(At("list_btn/12/nomal"));
        Assert.Equal("digit_1", At<SpriteRenderer>("list_btn/12/score/num1").sprite.name);
        Assert.Equal("digit_2", At<SpriteRenderer>("list_btn/12/score/num2").sprite.name);
        Assert.Null(At("list_btn/12/score/num3"));

        Transform cam = At("camera").transform;
        Vector3 toOpen = (At("list_btn/12").transform.position - cam.position).normalized;
        // A dot product above 0.999 between unit vectors means the camera looks almost straight at
        // button 12.
        Assert.True(Vector3.Dot(cam.forward, toOpen) > 0.999f);
        float yaw = cam.eulerAngles.y;
        Run("drag 2 1 0.5");
        // The drag must change the yaw by more than rounding to one decimal place hides.
        Assert.NotEqual(yaw, cam.eulerAngles.y, 1);

        Printed();
        // Only the open level prints with "tap", and tapping level 13 leaves the map loaded.
        Run("look list_btn/13", "look list_btn/12");
        string[] seen = Printed().Split('\n');
        Assert.Contains("list_btn/12 tap", seen);
        Assert.Contains("list_btn/13", seen);
        Run("tap list_btn/13", "wait 1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Run("send camera buttonClick 0");
        Assert.NotNull(At("camera/optionBoard"));
        // After the options close, tapping level 12 stores it in this_level and loads the battle,
        // scene 3.
        Run("send camera buttonClick 5", "tap list_btn/12", "wait 1");
        Assert.Equal(12, gameControll.this_level);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        Load(2);
        Run("send camera buttonClick 1", "wait 1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
