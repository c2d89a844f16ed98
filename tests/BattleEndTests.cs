/*
 * The battle's items, its end and what it keeps, driven through the console as a player drives
 * them. Items: an inventory item put on a quick-use slot and used from it (the heal on the
 * player's blood bar, the slot's and the row's counts, the effect's icon on the fighter's Canvas),
 * the slot following its row and its count when more is bought; an antidote and a bandage used
 * from slots; selling a row for half its cost times its count; buying from the shop, and not when
 * too poor. The end: a win (coins, level_open, reward rows, the win board after 4 s, next level),
 * a loss (the loose board, replay, the map) and the last level's final board with its tap to the
 * menu. Items and coins saved to PlayerPrefs at the end of a battle and shown again at the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleEndTests : GameTest
{
    static gameControll Gc
    {
        get
        {
            return At<gameControll>("GC");
        }
    }

    static string TextAt(string path)
    {
        return At<Text>(path).text;
    }

    /// <summary>
    /// Each row under the board's items as "name xcount", top to bottom.
    /// </summary>
    static string[] Rows(string board)
    {
        return At("Canvas/" + board + "/items").transform.Cast<Transform>().OrderBy(r => -r.localPosition.y)
            .Select(r => r.Find("Text_1").GetComponent<Text>().text + " x" + r.Find("icon/num").GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// The battle of level, reached from the menu that loads the word list, with that level open
    /// and the coins and saved item counts set before it loads.
    /// </summary>
    void BattleWith(int level, float coins, params (string key, int count)[] items)
    {
        PlayerPrefs.SetInt("level_open", level);
        PlayerPrefs.SetFloat("total_coin", coins);
        foreach (var item in items)
        {
            PlayerPrefs.SetInt(item.key, item.count);
        }
        Battle(level);
        Printed();
    }

    /// <summary>
    /// One hit of 1000 damage from the fighter ends the battle; the seed is one whose end of
    /// battle gives two rewards, a drink and a Heal 10.
    /// </summary>
    void Finish(characterControll fighter)
    {
        UnityEngine.Random.InitState(4);
        fighter.damage = 1000;
        fighter.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 1");
    }

    [Fact]
    public void QuickSlotTakesAnInventoryItemAndUsingItHealsAndCountsDown()
    {
        BattleWith(3, 250, ("blood_increase_10", 2));
        // The turn's 30 s run out and the robot hits the player.
        Run("wait 36");
        float hurt = Blood("player");
        Assert.True(hurt < At<Slider>("Canvas/bars/playerBlood").maxValue - 10);

        Run("send GC buttonClick 4", "tap Canvas/inventory/items/0/btnUseItem", "send GC buttonClick 11");
        Assert.Equal("item_increaseBlood_10", At<Image>("Canvas/quickItems/quick_3/icon").sprite.name);
        Assert.Equal("2", TextAt("Canvas/quickItems/quick_3/txtNum"));
        Printed();
        Run("send GC buttonItemClick 3");
        Assert.Equal(hurt + 10, Blood("player"));
        Assert.Equal("1", TextAt("Canvas/quickItems/quick_3/txtNum"));
        Assert.Contains("sound: useItem", Printed());
        Assert.Equal("status_16", At<Image>("characters/#0/Canvas/status_icon(Clone)").sprite.name);
        Run("wait 1.5");
        Assert.Null(At("characters/#0/Canvas/status_icon(Clone)"));

        Run("send GC buttonClick 4");
        Assert.Equal(new[] { "Heal 10 x1" }, Rows("inventory"));
        Run("send GC buttonClick 11", "send GC buttonItemClick 3", "send GC buttonClick 4");
        Assert.Null(At("Canvas/quickItems/quick_3/icon"));
        Assert.Equal("", TextAt("Canvas/quickItems/quick_3/txtNum"));
        Assert.Empty(Rows("inventory"));

        // The slot follows its row when a new kind sorts in ahead of it, and its count grows when
        // more is bought.
        Run("send GC buttonClick 13", "tap Canvas/shop/items/#0/btnBuyItem", "tap Canvas/shop/items/#0/btnBuyItem", "send GC buttonClick 12");
        Run("tap Canvas/inventory/items/0/btnUseItem", "send GC buttonClick 13");
        Run("tap Canvas/shop/items/#7/btnBuyItem", "tap Canvas/shop/items/#0/btnBuyItem", "send GC buttonClick 12");
        Assert.Equal(new[] { "Power 15 x1", "Heal 10 x3" }, Rows("inventory"));
        Run("send GC buttonClick 11");
        Assert.Equal("3", TextAt("Canvas/quickItems/quick_3/txtNum"));
        Run("send GC buttonItemClick 3", "send GC buttonClick 4");
        Assert.Equal(new[] { "Power 15 x1", "Heal 10 x2" }, Rows("inventory"));
    }

    [Fact]
    public void AnAntidoteAndABandageFromQuickSlotsHalveThePoisonAndTheBleeding()
    {
        BattleWith(3, 0, ("decrease_Poison", 1), ("decrease_Bleed", 1));
        Gc.player.resistance = 0;
        Gc.robot.usingPoison(50);
        Gc.robot.usingBleeding(80);
        float full = Blood("player");
        Gc.robot.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        float lost = full - Blood("player");

        Run("send GC buttonClick 4", "tap Canvas/inventory/items/0/btnUseItem", "tap Canvas/inventory/items/1/btnUseItem");
        Run("send GC buttonClick 11", "send GC buttonItemClick 3", "send GC buttonItemClick 4");
        float used = Blood("player");
        Gc.player.checkTurnEffect();
        Assert.Equal(used - lost * (50 + 80) / 100 / 2, Blood("player"), 3);
    }

    [Fact]
    public void SellingARowPaysHalfItsCostTimesItsCountAndEmptiesItsSlot()
    {
        BattleWith(3, 500, ("blood_increase_10", 2), ("poison_10", 1));
        Run("send GC buttonClick 4", "tap Canvas/inventory/items/0/btnUseItem");
        Assert.Equal(new[] { "Heal 10 x2", "Poison 10 x1" }, Rows("inventory"));
        Assert.NotNull(At("Canvas/quickItems/quick_3/icon"));
        Printed();

        Run("tap Canvas/inventory/items/0/btnSellItem");
        Assert.Equal("550", TextAt("Canvas/inventory/coin"));
        Assert.Equal(new[] { "Poison 10 x1" }, Rows("inventory"));
        Assert.Null(At("Canvas/quickItems/quick_3/icon"));
        Assert.Equal("", TextAt("Canvas/quickItems/quick_3/txtNum"));
        Assert.Contains("sound: sell", Printed());
    }

    [Fact]
    public void ShopSellsWhileTheCoinsLastAndNotWhenTooPoor()
    {
        BattleWith(3, 100);
        Run("send GC buttonClick 4", "send GC buttonClick 13");
        Assert.Null(At("Canvas/inventory"));
        Assert.Equal("100", TextAt("Canvas/shop/coin"));

        Run("tap Canvas/shop/items/#3/btnBuyItem");
        Assert.Equal("100", TextAt("Canvas/shop/coin"));
        Assert.DoesNotContain("sound: buy", Printed());

        Run("tap Canvas/shop/items/#0/btnBuyItem", "tap Canvas/shop/items/#0/btnBuyItem");
        Assert.Equal("0", TextAt("Canvas/shop/coin"));
        Assert.Contains("sound: buy", Printed());
        Run("send GC buttonClick 12");
        Assert.Null(At("Canvas/shop"));
        Assert.Equal("0", TextAt("Canvas/inventory/coin"));
        Assert.Equal(new[] { "Heal 10 x2" }, Rows("inventory"));
    }

    [Fact]
    public void WinPaysTheLevelOpensTheNextShowsRewardsThenGoesToTheNextLevel()
    {
        BattleWith(3, 100);
        Finish(Gc.player);
        Assert.Equal(0, Blood("robot"));
        Assert.Equal(4, PlayerPrefs.GetInt("level_open"));
        Assert.Contains("sound: victory", Printed());
        Run("wait 3");
        Assert.Null(At("Canvas/winBoard"));

        Run("wait 1");
        Assert.Equal("120", TextAt("Canvas/winBoard/info_bar/txt_coin"));
        Assert.Equal(new[] { "Resist Drink 1 x1", "Heal 10 x1" }, Rows("winBoard"));
        Assert.Equal(220, PlayerPrefs.GetFloat("total_coin"));
        Run("send GC buttonClick 4");
        Assert.Equal("220", TextAt("Canvas/inventory/coin"));
        Assert.Equal(new[] { "Resist Drink 1 x1", "Heal 10 x1" }, Rows("inventory"));

        Run("send GC buttonClick 14", "wait 1");
        Assert.Contains("scene 3", Printed());
        Assert.Equal(4, gameControll.this_level);
        Assert.Equal(Shared.Fighters[3].name, TextAt("Canvas/bars/robotMagic/Text"));
        Assert.Null(At("Canvas/winBoard"));
    }

    [Fact]
    public void LossShowsTheLooseBoardThenReplaysOrGoesToTheMap()
    {
        BattleWith(3, 100);
        Finish(Gc.robot);
        Assert.Equal(0, Blood("player"));
        Assert.Contains("sound: defeated", Printed());
        Assert.Null(At("Canvas/looseBoard"));

        Run("wait 4");
        Assert.Equal("120", TextAt("Canvas/looseBoard/info_bar/txt_coin"));
        Assert.Equal(new[] { "Resist Drink 1 x1", "Heal 10 x1" }, Rows("looseBoard"));
        Assert.All(At("Canvas/looseBoard/items").transform.Cast<Transform>(), r => Assert.Equal(Color.gray, r.Find("icon").GetComponent<Image>().color));
        Assert.Equal(3, PlayerPrefs.GetInt("level_open"));
        Assert.Equal(100, PlayerPrefs.GetFloat("total_coin"));

        Run("send GC buttonClick 15", "wait 1");
        Assert.Contains("scene 3", Printed());
        Assert.Equal(3, gameControll.this_level);
        Assert.Null(At("Canvas/looseBoard"));
        Assert.Equal(At<Slider>("Canvas/bars/playerBlood").maxValue, Blood("player"));
        Run("send GC buttonClick 16", "wait 1");
        Assert.Contains("scene 1", Printed());
    }

    [Fact]
    public void WinningTheLastLevelShowsTheFinalBoardAndATapGoesToTheMenu()
    {
        BattleWith(45, 0);
        Finish(Gc.player);
        Run("wait 4");
        Assert.NotNull(At("Canvas/winBoardAll"));
        Assert.Null(At("Canvas/winBoard"));
        Assert.Equal(46, PlayerPrefs.GetInt("level_open"));

        Run("tap", "wait 1");
        Assert.Contains("scene 0", Printed());
        Assert.NotNull(At("menu"));
    }

    [Fact]
    public void ItemsAndCoinsAreSavedAtTheBattlesEndAndShownAtTheNext()
    {
        BattleWith(3, 500, ("blood_increase_10", 2));
        Run("send GC buttonClick 4", "send GC buttonClick 13", "tap Canvas/shop/items/#0/btnBuyItem", "send GC buttonClick 10");
        Finish(Gc.robot);
        Run("wait 4", "send GC buttonClick 4");
        // 2 saved, 1 bought and 1 reward.
        string[] kept = Rows("inventory");
        Assert.Equal(new[] { "Resist Drink 1 x1", "Heal 10 x4" }, kept);
        Assert.Equal(4, PlayerPrefs.GetInt("blood_increase_10"));
        Assert.Equal(1, PlayerPrefs.GetInt("resist_effect_1"));
        Assert.Equal(450, PlayerPrefs.GetFloat("total_coin"));

        Run("send GC buttonClick 15", "wait 1", "send GC buttonClick 4");
        Assert.Equal(kept, Rows("inventory"));
        Assert.Equal("450", TextAt("Canvas/inventory/coin"));
        Run("send GC buttonClick 13");
        Assert.Equal("450", TextAt("Canvas/shop/coin"));
    }
}
