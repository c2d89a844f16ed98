/*
 * Scene 3, the battle: the engine's part, standing in for Unity's scene file and prefabs. Lays out
 * loading, GC (gameControll), tween (myItween), characters (the fighters' holder), pivot/camera
 * (Camera, FollowTarget gliding to view_player or view_robot), pos_start_0 and pos_start_1, and a
 * Canvas at scale 0.001 with the boards, bars and quick-use buttons that gameControll is given.
 * Builds the prefabs gameControll instantiates (tile, highlight, item rows, status icon and the 11
 * fighters) and the 44 items of all_item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using T = gameControll.typeItem;

public static class BattleScene
{
    /// <summary>
    /// Runs in a fixed order: the scene objects first, then the Canvas and its UI, then the
    /// prefabs. Each object is handed to its gameControll field as soon as it exists. Children made
    /// under a prefab with Shared.Obj land in that prefab rather than in the scene.
    /// </summary>
    public static void Build()
    {
        Shared.Loading();

        // The name GC matters: characterControll.Start finds its gameControll with
        // GameObject.Find("GC").
        gameControll gc = Shared.Make<gameControll>("GC");
        Shared.Make<myItween>("tween");
        Shared.Obj("characters");

        // The camera sits 6 units behind and 1 unit above the pivot, which is made at the origin.
        // FollowTarget gets two targets, view_player on the left at x -1.5 and view_robot on the
        // right at x 1.5.
        GameObject cam = Shared.Obj("camera", Shared.Obj("pivot").transform, new Vector3(0, 1, -6));
        cam.AddComponent<Camera>();
        gc.main_cam = cam;
        gc.camFollow = cam.AddComponent<FollowTarget>();
        gc.camFollow.target = new[] { Shared.Obj("view_player", null, new Vector3(-1.5f, 1.5f, -4)).transform, Shared.Obj("view_robot", null, new Vector3(1.5f, 1.5f, -4)).transform };
        // The two start positions mirror each other at x -3 and x 3, both 0.8 up. Index 0 is the
        // left one, like view_player at index 0 of the follow targets.
        gc.pos_start = new[] { Shared.Obj("pos_start_0", null, new Vector3(-3, 0.8f, 0)), Shared.Obj("pos_start_1", null, new Vector3(3, 0.8f, 0)) };

        Transform ui = Shared.Obj("Canvas").transform;
        // The Canvas is at the origin and scaled by 0.001. So words_board's -500 puts it at -0.5
        // world units, and choosen_par's 250 puts it at 0.25.
        ui.localScale = Vector3.one * 0.001f;
        gc.words_board = Shared.Obj("words_board", ui, new Vector3(0, -500, 0)).transform;
        gc.choosen_par = Shared.Obj("choosen_par", ui, new Vector3(0, 250, 0)).transform;
        gc.hight_light_par = Shared.Obj("hight_light_par", ui).transform;
        Transform bars = Shared.Obj("bars", ui).transform;
        // The order fixes the indexes: 0 player blood, 1 player magic, 2 robot blood, 3 robot
        // magic. Each is its own Slider object under bars. characterControll reads the Slider of
        // whichever bar it is given as bloodBar.
        gc.bars = new[] { "playerBlood", "playerMagic", "robotBlood", "robotMagic" }.Select(n => Shared.Make<Slider>(n, bars).gameObject).ToArray();
        // Only the two magic bars, indexes 1 and 3, get a Text child.
        Shared.Label("Text", gc.bars[1].transform);
        Shared.Label("Text", gc.bars[3].transform);
        gc.slideTimeTurn = Shared.Make<Slider>("slideTimeTurn", ui);

        // The inventory and shop boards carry txt_level as well as txt_coin, while the win and
        // lose boards carry only txt_coin. All four start inactive.
        gc.inventory = Board("inventory", ui, true);
        gc.shop = Board("shop", ui, true);
        gc.winBoard = Board("winBoard", ui, false);
        gc.looseBoard = Board("looseBoard", ui, false);
        // Transform.Find looks only at direct children, so these lookups rely on Board making
        // items straight under the board.
        gc.items_par_inven = gc.inventory.transform.Find("items");
        gc.items_par_shop = gc.shop.transform.Find("items");
        gc.items_par_win = gc.winBoard.transform.Find("items");
        gc.items_par_loose = gc.looseBoard.transform.Find("items");
        // These coin labels sit directly on the inventory and shop boards, apart from info_bar's
        // txt_coin, and start at "0".
        gc.cointText = new[] { Shared.Label("coin", gc.inventory.transform, "0"), Shared.Label("coin", gc.shop.transform, "0") };
        gc.optionBoard = Shared.OptionBoard(ui);
        gc.resignBoard = Shared.Obj("resignBoard", ui, false);
        gc.winBoardAll = Shared.Obj("winBoardAll", ui, false);
        gc.tutImage = Shared.Pic("tutImage", ui, "tutorial", false).gameObject;

        Transform quick = Shared.Obj("quickItems", ui).transform;
        // Makes four quick-use slots, quick_1 to quick_4. The test i < 2 makes quick_1 and quick_2
        // the drink slots and the last two not.
        for (int i = 0; i < 4; i++)
        {
            itemControll q = Shared.Make<itemControll>("quick_" + (i + 1), quick);
            q.isDrink = i < 2;
            q.gc = gc;
            // The icon starts inactive with no sprite.
            Shared.Pic("icon", q.transform, null, false);
            Shared.Label("txtNum", q.transform);
            gc.list_items_buttons.Add(q.gameObject);
        }

        // Shared caches sprites by name, so the tile's bgSprite and boxBgSprites below are the
        // very same three sprites, tile_bg_0 to tile_bg_2.
        gc.boxPref = Tile();
        gc.boxBgSprites = Shared.Sps("tile_bg_", 3);
        gc.hightLightboxPref = Engine.NewPrefab("highlight");
        gc.hightLightboxPref.AddComponent<Image>().sprite = Shared.Sp("tile_highlight");
        // Only the inventory and shop rows get buttons: btnUseItem and btnSellItem for the
        // inventory, btnBuyItem for the shop. The win and lose rows get none, so they have no
        // Button of their own.
        gc.itemPref = ItemRow("item_inventory", "btnUseItem", "btnSellItem");
        gc.itemShopPref = ItemRow("item_shop", "btnBuyItem");
        gc.itemWinPref = ItemRow("item_win");
        gc.itemLoosePref = ItemRow("item_loose");
        // This single status icon prefab serves every fighter's listStatus.
        GameObject statusIcon = Engine.NewPrefab("status_icon");
        statusIcon.AddComponent<Image>();
        statusIcon.AddComponent<statusControll>();
        // Makes one prefab per entry of Shared.Fighters, 11 in all and in the same order. The
        // first seven therefore line up index for index with the worms SelectScene takes with
        // Fighters.Take(7).
        gc.character_Pref = Shared.Fighters.Select(f => Fighter(f, statusIcon)).ToArray();
        gc.all_item = Items();
    }

    /// <summary>
    /// An inactive board with info_bar/txt_coin (and info_bar/txt_level) and its item parent items.
    /// </summary>
    static GameObject Board(string name, Transform ui, bool withLevel)
    {
        // Only the board starts inactive; its info_bar and items children are active, so showing
        // the board shows them too.
        GameObject board = Shared.Obj(name, ui, false);
        Transform info = Shared.Obj("info_bar", board.transform).transform;
        if (withLevel)
        {
            Shared.Label("txt_level", info);
        }
        Shared.Label("txt_coin", info);
        Shared.Obj("items", board.transform);
        return board;
    }

    /// <summary>
    /// The letter tile: boxControll and Button, children bg, text and the inactive item.
    /// </summary>
    static GameObject Tile()
    {
        GameObject tile = Engine.NewPrefab("tile");
        tile.AddComponent<Button>();
        boxControll box = tile.AddComponent<boxControll>();
        box.bgSprite = Shared.Sps("tile_bg_", 3);
        // bg first shows tile_bg_0, which is the same sprite as bgSprite[0].
        box.main_bg = Shared.Pic("bg", tile.transform, "tile_bg_0").gameObject;
        box.this_text = Shared.Label("text", tile.transform).gameObject;
        // The item child starts inactive with no sprite.
        Shared.Pic("item", tile.transform, null, false);
        return tile;
    }

    /// <summary>
    /// An item row: itemControll (and Button where it has buttons), icon with its count Text, the
    /// name Text_1, the description Text_2 and the named buttons.
    /// </summary>
    static GameObject ItemRow(string name, params string[] buttons)
    {
        GameObject row = Engine.NewPrefab(name);
        row.AddComponent<itemControll>();
        // The count Text num sits under the icon, not on the row itself.
        Shared.Label("num", Shared.Pic("icon", row.transform).transform);
        Shared.Label("Text_1", row.transform);
        Shared.Label("Text_2", row.transform);
        // The row itself becomes a Button only when it has at least one named button.
        if (buttons.Length > 0)
        {
            row.AddComponent<Button>();
        }
        foreach (string b in buttons)
        {
            // Each button is an Image showing the sprite of its own name, for example btnBuyItem,
            // and carries its own Button.
            Shared.Pic(b, row.transform, b).gameObject.AddComponent<Button>();
        }
        return row;
    }

    /// <summary>
    /// A fighter: characterControll with its stats, body (Animator with attack_1..3, animKeyAuto)
    /// and Canvas (lookToCam, listStatus with the status icons and its blood Text).
    /// </summary>
    static GameObject Fighter(Shared.Fighter f, GameObject statusIcon)
    {
        GameObject go = Engine.NewPrefab(f.name);
        characterControll c = go.AddComponent<characterControll>();
        c.charName = f.name;
        // oldBlood is the full blood: characterControll.Start sets blood from it and uses it as
        // the blood bar's maxValue.
        c.oldBlood = f.blood;
        c.damage = f.damage;
        c.defend = f.defend;
        c.resistance = f.resistance;
        c.lucky = f.lucky;
        c.critical = f.critical;
        // Tiers 1 and 2 are plain hits, and only tier 3 carries the fighter's kind.
        c.attack_type_1 = characterControll.typeAttack.nomal;
        c.attack_type_2 = characterControll.typeAttack.nomal;
        c.attack_type_3 = f.kind;
        c.diffDistance = 0.5f;

        // The name body matters: characterControll.Awake finds the Animator through
        // FindChild("body").
        GameObject body = Shared.Obj("body", go.transform);
        // Adds the clips attack_1 to attack_3, matching the names that characterControll.Attack
        // plays as "attack_" + type. Shared caches them per tier, so all 11 fighters share the
        // same three clips and their events.
        body.AddComponent<Animator>().clips.AddRange(Enumerable.Range(1, 3).Select(Shared.AttackAnim));
        body.AddComponent<animKeyAuto>();

        // The Canvas floats 2 units above the fighter's origin and is scaled by 0.01.
        GameObject canvas = Shared.Obj("Canvas", go.transform, new Vector3(0, 2, 0));
        canvas.transform.localScale = Vector3.one * 0.01f;
        canvas.AddComponent<lookToCam>();
        c.status = canvas.AddComponent<listStatus>();
        c.status.statusPref = statusIcon;
        // Loads 17 sprites, status_0 to status_16, one for each icon index characterControll uses,
        // from iconPoison 0 to iconBlood 16.
        c.status.statusSp = Shared.Sps("status_", 17);
        c.status.bloodText = Shared.Label("bloodText", canvas.transform);
        return go;
    }

    /// <summary>
    /// The 44 items: the type, value and drink flag that createItemsInvent and savePref name; the
    /// name, description, cost and level are the designer's.
    /// </summary>
    static List<gameControll.itemInfo> Items()
    {
        return new List<gameControll.itemInfo>
        {
            Item("Heal 10", "Heals 10 blood", T.increaseBlood, 10, false, 50, 1),
            Item("Heal Drink 30", "Drink: heals 30 blood", T.increaseBlood, 30, true, 120, 2),
            Item("Heal Drink 50", "Drink: heals 50 blood", T.increaseBlood, 50, true, 200, 3),
            Item("Heal Drink 70", "Drink: heals 70 blood", T.increaseBlood, 70, true, 300, 4),
            Item("Power Drink 10", "Drink: next hit +10% damage", T.increaseDamage, 10, true, 80, 1),
            Item("Power Drink 20", "Drink: next hit +20% damage", T.increaseDamage, 20, true, 150, 2),
            Item("Power Drink 30", "Drink: next hit +30% damage", T.increaseDamage, 30, true, 220, 3),
            Item("Power 15", "Next hit +15% damage", T.increaseDamage, 15, false, 100, 1),
            Item("Power 25", "Next hit +25% damage", T.increaseDamage, 25, false, 180, 2),
            Item("Power 35", "Next hit +35% damage", T.increaseDamage, 35, false, 260, 3),
            Item("Shield 10", "Next hit taken -10%", T.increaseDefend, 10, false, 60, 1),
            Item("Shield 30", "Next hit taken -30%", T.increaseDefend, 30, false, 150, 2),
            Item("Shield 50", "Next hit taken -50%", T.increaseDefend, 50, false, 250, 3),
            Item("Shield 70", "Next hit taken -70%", T.increaseDefend, 70, false, 350, 4),
            Item("Poison 10", "Next hit poisons: 10% of it for 3 turns", T.poison, 10, false, 80, 1),
            Item("Poison 30", "Next hit poisons: 30% of it for 3 turns", T.poison, 30, false, 160, 2),
            Item("Poison 50", "Next hit poisons: 50% of it for 3 turns", T.poison, 50, false, 240, 3),
            Item("Poison 70", "Next hit poisons: 70% of it for 3 turns", T.poison, 70, false, 320, 4),
            Item("Resist Drink 1", "Drink: blocks the next harmful effect", T.resistanceEffects, 1, true, 100, 1),
            Item("Resist Drink 2", "Drink: blocks the next 2 harmful effects", T.resistanceEffects, 2, true, 180, 2),
            Item("Resist Drink 3", "Drink: blocks the next 3 harmful effects", T.resistanceEffects, 3, true, 250, 3),
            Item("Berserk", "Next hit does double damage", T.berserk, 300, false, 300, 3),
            Item("Stun 1", "The robot loses its next turn", T.stun, 1, false, 150, 2),
            Item("Stun 2", "The robot loses its next 2 turns", T.stun, 2, false, 280, 3),
            Item("Stun 3", "The robot loses its next 3 turns", T.stun, 3, false, 400, 4),
            Item("Dull", "The robot's next hit does half damage", T.dull, 50, false, 120, 2),
            Item("Bleed", "Next hit bleeds: 80% of it for 3 turns", T.bleed, 80, false, 250, 3),
            Item("Dodge 30", "30% chance to dodge the next hit", T.avoiding, 30, false, 150, 2),
            Item("Bandage", "Cuts bleeding by 50%", T.decreaseBleed, 50, false, 80, 1),
            Item("Aspirin", "Cuts a headache by 50%", T.decreaseHeadAche, 50, false, 80, 1),
            Item("Antidote", "Cuts poison by 50%", T.decreasePoison, 50, false, 80, 1),
            Item("Courage", "Cuts fear by 50%", T.decreaseScare, 50, false, 80, 1),
            Item("Coffee", "Cuts drunkenness by 50%", T.decreaseDrunk, 50, false, 80, 1),
            Item("Wake Up", "One stunned turn fewer", T.decreaseStun, 1, false, 100, 2),
            Item("Booze", "The robot is drunk for 10 seconds", T.drunk, 10, false, 120, 2),
            Item("Migraine", "The robot has a headache for 10 seconds", T.headAche, 10, false, 120, 2),
            Item("Regen", "Heals 10 at each of the next 3 turns", T.increaseBloodByTime, 1, false, 150, 2),
            Item("Luck Drink 30", "Drink: lucky +30%", T.increaseLucky, 30, true, 100, 1),
            Item("Luck Drink 50", "Drink: lucky +50%", T.increaseLucky, 50, true, 180, 2),
            Item("Luck Drink 70", "Drink: lucky +70%", T.increaseLucky, 70, true, 260, 3),
            Item("Extra Turn", "One extra turn", T.increaseTurn, 1, false, 300, 3),
            Item("Lucky Turn", "50% chance to keep the turn after the next hit", T.increaseTurnRate, 50, false, 200, 3),
            Item("Fright", "The robot is scared for 10 seconds", T.scared, 10, false, 120, 2),
            Item("Slow", "The robot is slowed for 10 seconds", T.slowDown, 10, false, 120, 2),
        };
    }

    /// <summary>
    /// The sprite name joins the enum name and the value: T.increaseBlood with 10 gives
    /// item_increaseBlood_10. Shared caches sprites by name, so two items with the same type and
    /// value would share one sprite.
    /// </summary>
    static gameControll.itemInfo Item(string name, string descript, T type, float value, bool drink, float cost, int level)
    {
        return new gameControll.itemInfo
        {
            iName = name, iDescript = descript, this_type = type, iValue = value, isDrink = drink,
            iCost = cost, iLevel = level, iSprite = Shared.Sp("item_" + type + "_" + value),
        };
    }
}
