/*
 * The battle: its start (tiles, fighters, level boosts, turn time, saved
 * items and coins, the shop, the tutorial), spelling, the attack with a word, the robot's turn, new
 * letters, and pause, resign, restart, music and sound and the camera turned by hand.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    static string tile(int i)
    {
        // The tile is addressed by its object name under words_board, whereas box below takes the
        // child at position i.
        return "Canvas/words_board/" + i;
    }

    static boxControll box(int i)
    {
        // This reaches the i-th child by its order under words_board, not by name.
        return At("Canvas").transform.Find("words_board").GetChild(i).GetComponent<boxControll>();
    }

    static string letter(int i)
    {
        return box(i).this_char;
    }

    /// <summary>
    /// The board's tiles that spell the word the hint would pick, in its order.
    /// </summary>
    static List<int> wordTiles(gameControll gc, int length)
    {
        List<int> tiles = new List<int>();
        // For each letter of the word, this takes the lowest-numbered tile from 0 to 24 that is
        // not already taken, not hidden and holds that letter. A letter that repeats in the word
        // therefore takes two different tiles. First throws if no tile is left for a letter.
        foreach (string l in gc.getValidWordsInBoard2(length))
        {
            tiles.Add(Enumerable.Range(0, 25).First(i => !tiles.Contains(i) && !box(i).hidden && letter(i) == l));
        }
        return tiles;
    }

    /// <summary>
    /// Taps the tiles one at a time, each landing in the row before the next flies.
    /// </summary>
    void spell(IEnumerable<int> tiles)
    {
        foreach (int i in tiles)
        {
            // The 1.2 s wait lets each tile land before the next tap.
            Run("tap " + tile(i), "wait 1.2");
        }
    }

    /// <summary>
    /// The frames that the tile takes from its tap to the row; then it is tapped back home.
    /// </summary>
    int flightFrames(int i)
    {
        Run("tap " + tile(i));
        // The count starts at 1 for the tap's own frame, and each "wait 0" run while the tile is
        // still flying adds one more. For example, two waits give 3.
        int frames = 1;
        for (; box(i).flying; frames++)
        {
            Run("wait 0");
        }
        // The word row's first tile is tapped back, and the 1 s wait lets it settle before another
        // measurement.
        Run("tap Canvas/choosen_par/#0", "wait 1");
        return frames;
    }

    [Fact]
    public void StartsWithTilesFightersBoostsSavedItemsShopAndTutorial()
    {
        // Coins and a saved poison_30 count are stored before the menu loads. The level and the
        // player's fighter are then set between the menu and the battle.
        PlayerPrefs.SetFloat("total_coin", 250);
        PlayerPrefs.SetInt("poison_30", 2);
        Load(0);
        Assert.True(gameControll.showTut);
        gameControll.this_level = 21;
        gameControll.playerIndex = 2;
        Load(3);
        Run("wait 0.5");
        gameControll gc = At<gameControll>("GC");

        Assert.All(Enumerable.Range(0, 25), i => Assert.Matches("^[A-Z]$", At<Text>(tile(i) + "/text").text));
        Assert.Equal(Shared.Fighters[2].name, At<Text>("Canvas/bars/playerMagic/Text").text);
        // For level 21 the test expects Fighters[6] as the robot, with 30 blood above its base and
        // a 25 s turn.
        Assert.Equal(Shared.Fighters[6].name, At<Text>("Canvas/bars/robotMagic/Text").text);
        Assert.Equal(Shared.Fighters[6].blood + 30, At<Slider>("Canvas/bars/robotBlood").maxValue);
        Assert.Equal(25, At<Slider>("Canvas/slideTimeTurn").maxValue);
        Assert.Equal("250", gc.cointText[0].text);

        Assert.NotNull(At("Canvas/tutImage"));
        // A tap after 1 s does not close the tutorial, and the turn timer stays at 0 while the
        // tutorial shows. A tap after 2 more seconds closes it, and the timer then starts to fill.
        Run("tap", "wait 1");
        Assert.NotNull(At("Canvas/tutImage"));
        Assert.Equal(0, At<Slider>("Canvas/slideTimeTurn").value);
        Run("wait 2", "tap");
        Assert.Null(At("Canvas/tutImage"));
        Run("wait 1");
        Assert.True(At<Slider>("Canvas/slideTimeTurn").value > 0.5f);

        Run("send GC buttonClick 4");
        // The inventory's first row shows the two saved poison_30 items, and the shop lists 44
        // rows.
        Assert.Equal("2", At<Text>("Canvas/inventory/items/0/icon/num").text);
        Assert.Equal("item_poison_30", At<Image>("Canvas/inventory/items/0/icon").sprite.name);
        Run("send GC buttonClick 13");
        Assert.Equal(44, At("Canvas/shop/items").transform.childCount);
    }

    [Fact]
    public void SpellingLightsUpWordsAndRejectsOthers()
    {
        gameControll gc = Battle(1);
        // Tapped 0.1 s apart as the hint taps, each letter from a row nearer the chosen row.
        int[] word = { 20, 15, 10, 5, 0 };
        for (int i = 0; i < word.Length; i++)
        {
            // The five tiles of one column are rewritten to spell the word before they are tapped.
            box(word[i]).changeValue("house".Substring(i, 1));
        }
        Printed();
        Run(word.SelectMany(i => new[] { "tap " + tile(i), "wait 0.1" }).ToArray());
        Run("wait 1");
        string printed = Printed();
        // A valid five-letter word plays block_5, lights five highlight markers and takes all five
        // tiles off the board.
        Assert.Contains("sound: block_5", printed);
        Assert.DoesNotContain("wrongWord", printed);
        Assert.Equal("house", string.Concat(At("Canvas/choosen_par").transform.Cast<Transform>().Select(t => t.GetComponent<boxControll>().this_char)));
        Assert.Equal(5, At("Canvas/hight_light_par").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.All(word, i => Assert.Null(At(tile(i))));

        // Tapping the second letter in the word row sends exactly one tile back. The four letters
        // left are expected to count as no valid word.
        Run("tap Canvas/choosen_par/#1", "wait 1.2");
        Assert.Equal(4, At("Canvas/choosen_par").transform.childCount);
        Assert.Equal(1, word.Count(i => At(tile(i)) != null));
        Assert.Equal(0, gc.num_word_valid);
    }

    [Fact]
    public void AWrongWordPlaysWrongWordAndTheHintSpellsAWord()
    {
        gameControll gc = Battle(1);
        // Starts 0 to 22 give every run of three tiles in a row up to 22, 23, 24. The first run
        // whose letters are not a word is picked; First throws if every run forms one.
        int[] tiles = Enumerable.Range(0, 23).Select(i => new[] { i, i + 1, i + 2 })
            .First(t => !begining.getIntance().checkWordExits(string.Concat(t.Select(letter))));
        Printed();
        spell(tiles);
        Assert.Contains("sound: wrongWord", Printed());
        Assert.Equal(0, gc.num_word_valid);

        // The three letters are sent back before the hint runs.
        Run("tap Canvas/choosen_par/#0", "tap Canvas/choosen_par/#0", "tap Canvas/choosen_par/#0", "wait 1.5");
        Run("send GC autoChooseWords", "wait 2");
        List<string> spelled = At("Canvas/choosen_par").transform.Cast<Transform>().Select(t => t.GetComponent<boxControll>().this_char).ToList();
        // The hint is expected to spell between 3 and 6 letters that checkWordValid accepts.
        Assert.InRange(spelled.Count, 3, 6);
        Assert.True(begining.getIntance().checkWordValid(spelled));
    }

    [Fact]
    public void DrunkSlowedAndHeadAcheChangeTheTaps()
    {
        gameControll gc = Battle(1);
        gc.player.resistance = 0;
        // Resistance 0 lets each effect land. With a headache, a tapped tile is not flying 0.2 s
        // later.
        gc.player.getHeadAche(1);
        Run("tap " + tile(0), "wait 0.2");
        Assert.False(At<boxControll>(tile(0)).flying);

        Run("wait 1");
        int normal = flightFrames(20);
        gc.player.getSlowdown(5);
        int slow = flightFrames(20);
        // Slowdown is expected to double the flight, allowing one frame less for rounding. For
        // example, 5 normal frames allow 9 or 10 slowed ones.
        Assert.InRange(slow, 2 * normal - 1, 2 * normal);

        Run("wait 2");
        gc.player.getDrunk(5);
        Printed();
        Run("tap " + tile(24), "wait 1");
        // While drunk, the tap plays no block sound, yet exactly one tile still reaches the word
        // row.
        Assert.DoesNotContain("sound: block", Printed());
        Assert.Single(At("Canvas/choosen_par").transform.Cast<Transform>());
    }

    [Fact]
    public void AttackingWithAWordHitsCollectsItsItemsAndRefillsTheTiles()
    {
        gameControll gc = Battle(1);
        // No critical hit and no defence make the damage exact: 0.8 of the player's damage with
        // this three-letter word.
        gc.player.critical = 0;
        gc.robot.defend = 0;
        // The camera turns toward the first viewpoint, then glides there and stops (numPos 0).
        gc.showFollowCam(true, 1, gc.player.transform.FindChild("Canvas"));
        Run("wait 12");
        Assert.Equal(0, gc.camFollow.numPos);
        // A step that lasts no whole number of tenths still ends on its target.
        GameObject probe = new GameObject("probe");
        // A 0.25 s move is not a whole number of tenths, and the probe must still end exactly on
        // its target.
        myItween.moveTo(probe, Vector3.right, 0.25f);
        Run("wait 1");
        Assert.Equal(Vector3.right, probe.transform.position);

        List<int> word = wordTiles(gc, 3);
        // The word's first tile is turned into a Heal 10 item, which the attack is expected to
        // collect into the inventory.
        gc.changeBoxItemType(word[0], gameControll.typeItem.increaseBlood, gc.all_item[0].iSprite, 10);
        spell(word);
        float full = Blood("robot");

        Run("send GC buttonClick 1", "wait 0.1");
        Assert.Equal(1, gc.camFollow.numPos);
        // After the attack, each of the 25 refilled tiles holds one lower-case this_char, is
        // shown, and the word row is empty. The tile's Text checked at the start showed letters in
        // upper case.
        Assert.All(Enumerable.Range(0, 25), i => Assert.Matches("^[a-z]$", letter(i)));
        Assert.All(Enumerable.Range(0, 25), i => Assert.False(box(i).hidden));
        Assert.Equal(0, At("Canvas/choosen_par").transform.childCount);
        Run("wait 0.6");
        Assert.Equal(full - gc.player.damage * 0.8f, Blood("robot"), 3);
        Run("send GC buttonClick 4");
        Assert.Equal("item_increaseBlood_10", At<Image>("Canvas/inventory/items/0/icon").sprite.name);
    }

    [Fact]
    public void TheRobotPlaysAfterTheAttackOrWhenTheTimeRunsOutAndMayUseAnItem()
    {
        gameControll gc = Battle(1);
        gc.player.critical = 0;
        gc.robot.critical = 0;
        gc.robot.lucky = 100;
        // Lucky 100 and a single item left, one that raises luck, make the robot's item use
        // predictable. Its lucky value must then rise by that item's iValue.
        gc.all_item = gc.all_item.Where(i => i.this_type == gameControll.typeItem.increaseLucky).Take(1).ToList();
        float full = Blood("player");
        // With no word played, the robot does not hit within 29 s but has hit by 35 s.
        Run("wait 29");
        Assert.Equal(full, Blood("player"));
        Run("wait 6");
        Assert.True(Blood("player") < full);
        Assert.Equal(100 + gc.all_item[0].iValue, gc.robot.lucky);
        Assert.False(gc.secondPlayerTurn);

        spell(wordTiles(gc, 3));
        float hurt = Blood("player");
        // After the attack, the turn passes to the robot within 2 s, and its hit lands within the
        // next 4 s.
        Run("send GC buttonClick 1", "wait 2");
        Assert.True(gc.secondPlayerTurn);
        Assert.Equal(hurt, Blood("player"));
        Run("wait 4");
        Assert.True(Blood("player") < hurt);
    }

    [Fact]
    public void NewLettersChangeTheBoardAndEndTheTurn()
    {
        gameControll gc = Battle(1);
        string before = string.Concat(Enumerable.Range(0, 25).Select(letter));
        Run("send GC buttonClick 2");
        // New letters change the board, and the turn passes to the robot only after the 1.2 s
        // wait.
        Assert.NotEqual(before, string.Concat(Enumerable.Range(0, 25).Select(letter)));
        Assert.False(gc.secondPlayerTurn);
        Run("wait 1.2");
        Assert.True(gc.secondPlayerTurn);
    }

    [Fact]
    public void PausesResignsRestartsSwitchesSoundAndTurnsTheCamera()
    {
        gameControll gc = Battle(1);
        Animator body = gc.player.transform.FindChild("body").GetComponent<Animator>();
        // Space pauses the game, stopping the player's body animation and the turn timer; C
        // resumes it.
        Run("key Space");
        Assert.True(gameControll.pauseGame);
        Assert.Equal(0, body.speed);
        float timer = At<Slider>("Canvas/slideTimeTurn").value;
        Run("wait 1");
        Assert.Equal(timer, At<Slider>("Canvas/slideTimeTurn").value);
        Run("key C");
        Assert.False(gameControll.pauseGame);
        Assert.Equal(1, body.speed);

        Run("send GC buttonClick 3");
        Assert.True(gameControll.pauseGame);
        Assert.NotNull(At("Canvas/optionBoard"));
        // Buttons 18 and 19 switch music and sound, each showing its "2" child, and the music
        // setting is saved as 1.
        Run("send GC buttonClick 18", "send GC buttonClick 19");
        Assert.NotNull(At("Canvas/optionBoard/btnMusic/2"));
        Assert.NotNull(At("Canvas/optionBoard/btnSound/2"));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsKeys.music));
        Run("send GC buttonClick 7");
        Assert.False(gameControll.pauseGame);
        Assert.Null(At("Canvas/optionBoard"));

        Transform pivot = At("pivot").transform;
        // The drag is expected to turn the pivot to 45 degrees of yaw and 30 of pitch. After hand
        // turning ends, the yaw returns to 0 within 3 s.
        Run("send pivot/camera rotateByHand true", "drag 3 -2 0.5");
        Assert.Equal(45, pivot.eulerAngles.y, 1);
        Assert.Equal(30, pivot.eulerAngles.x, 1);
        Run("send pivot/camera rotateByHand false", "wait 3");
        Assert.Equal(0, pivot.eulerAngles.y, 1);

        Printed();
        // Button 5 reloads the battle scene. Buttons 3 and 6 open the resign board, 8 closes it,
        // and 6 then 9 leave for scene 0.
        Run("send GC buttonClick 5", "wait 1");
        Assert.Contains("scene 3", Printed());
        Run("wait 0.5", "send GC buttonClick 3", "send GC buttonClick 6");
        Assert.NotNull(At("Canvas/resignBoard"));
        Run("send GC buttonClick 8");
        Assert.Null(At("Canvas/resignBoard"));
        Run("send GC buttonClick 6", "send GC buttonClick 9", "wait 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
