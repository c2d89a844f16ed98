/*
 * The start's shared pieces, the engine's part that Unity's scene files and prefabs would play:
 * makers of the usual shapes (an object, one with a Text, an Image, a SpriteRenderer or a Slider),
 * the placeholder assets (blank sprites and clips named for what they stand for, made once per
 * process), the fighters' table that the character select and the battle share, and the parts that
 * several scenes hold: the loading screen and the options board.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Shared
{
    static readonly Dictionary<string, object> assets = new Dictionary<string, object>();

    /// <summary>
    /// One fighter prefab's stats; its tier 3 attack is of kind, tiers 1 and 2 are nomal.
    /// </summary>
    public class Fighter
    {
        public string name;
        public float blood, damage, defend, resistance, lucky, critical;
        public characterControll.typeAttack kind;
    }

    /// <summary>
    /// The 7 worms of the character select, then the 4 robots only met in levels.
    /// </summary>
    public static readonly Fighter[] Fighters =
    {
        F("Wormy", 200, 20, 10, 10, 10, 10, characterControll.typeAttack.poison),
        F("Slimer", 180, 18, 8, 15, 12, 10, characterControll.typeAttack.bleed),
        F("Digger", 230, 16, 15, 10, 5, 8, characterControll.typeAttack.stun),
        F("Noodle", 160, 24, 5, 8, 15, 15, characterControll.typeAttack.drunk),
        F("Squirm", 190, 19, 12, 12, 10, 12, characterControll.typeAttack.scared),
        F("Wiggles", 210, 17, 10, 20, 8, 6, characterControll.typeAttack.headAche),
        F("Crawler", 170, 22, 6, 10, 20, 18, characterControll.typeAttack.slowDown),
        F("Bolt", 220, 20, 15, 10, 5, 10, characterControll.typeAttack.dull),
        F("Gear", 240, 18, 20, 12, 8, 6, characterControll.typeAttack.stun),
        F("Piston", 250, 22, 12, 15, 10, 12, characterControll.typeAttack.poison),
        F("Rivet", 200, 25, 10, 18, 12, 20, characterControll.typeAttack.bleed),
    };

    static Fighter F(string name, float blood, float damage, float defend, float resistance, float lucky, float critical, characterControll.typeAttack kind)
    {
        return new Fighter { name = name, blood = blood, damage = damage, defend = defend, resistance = resistance, lucky = lucky, critical = critical, kind = kind };
    }

    static T Asset<T>(string name, System.Func<T> make)
    {
        string key = typeof(T).Name + ":" + name;
        if (!assets.TryGetValue(key, out object found))
        {
            found = make();
            assets[key] = found;
        }
        return (T)found;
    }

    public static Sprite Sp(string name)
    {
        return Asset(name, () => Engine.NewSprite(name));
    }

    /// <summary>
    /// Sprites prefix0 .. prefix(count - 1).
    /// </summary>
    public static Sprite[] Sps(string prefix, int count)
    {
        return Enumerable.Range(0, count).Select(i => Sp(prefix + i)).ToArray();
    }

    public static AudioClip Clip(string name)
    {
        return Asset(name, () => Engine.NewClip(name));
    }

    /// <summary>
    /// An attack clip whose events reach animKeyAuto: the hit, the end of the slow motion, the exit.
    /// </summary>
    public static AnimationClip AttackAnim(int tier)
    {
        return Asset("attack_" + tier, () => Engine.NewAnim("attack_" + tier, 1.5f,
            new AnimationEvent { time = 0.5f, functionName = "startSlowMotion" },
            new AnimationEvent { time = 0.8f, functionName = "stopSlowMotion" },
            new AnimationEvent { time = 1.2f, functionName = "animAttackExit" }));
    }

    /// <summary>
    /// A new object in the scene being built, or in the prefab that parent belongs to.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Make<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static Image Pic(string name, Transform parent, string sprite = null, bool active = true)
    {
        Image i = Make<Image>(name, parent, active);
        i.sprite = sprite == null ? null : Sp(sprite);
        return i;
    }

    public static SpriteRenderer Spr(string name, Transform parent, string sprite, bool active = true)
    {
        SpriteRenderer r = Make<SpriteRenderer>(name, parent, active);
        r.sprite = Sp(sprite);
        return r;
    }

    /// <summary>
    /// loading (loadingScenes) with its inactive child loadingNum, in every scene.
    /// </summary>
    public static void Loading()
    {
        loadingScenes l = Make<loadingScenes>("loading");
        l.loadingNum = Label("loadingNum", l.transform, "0%", false);
    }

    /// <summary>
    /// optionBoard (inactive) with btnMusic/1, btnMusic/2, btnSound/1, btnSound/2: 1 on, 2 off.
    /// </summary>
    public static GameObject OptionBoard(Transform parent)
    {
        GameObject board = Obj("optionBoard", parent, false);
        foreach (string btn in new[] { "btnMusic", "btnSound" })
        {
            Transform b = Obj(btn, board.transform).transform;
            Pic("1", b, btn + "_on");
            Pic("2", b, btn + "_off", false);
        }
        return board;
    }
}
