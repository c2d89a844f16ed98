/*
 * Scene 0, the main menu: the engine's part, standing in for Unity's scene file. Lays out what
 * the scripts look up or the editor would wire: loading, begining (the word list, with its inactive
 * child obb), sound (SoundController with its clips; it and begining keep themselves across loads),
 * and menu (main_menu with its options board and the credits board, whose textRun carries a
 * stringWriter of the credit lines built from blank letter sprites).
 */
using System.Linq;
using UnityEngine;

public static class MenuScene
{
    static readonly string[] creditLines =
    {
        "word battle 3d",
        "design: example studio",
        "code: example studio",
        "art and music: example studio",
        "thanks for playing!",
    };

    public static void Build()
    {
        Shared.Loading();

        begining b = Shared.Make<begining>("begining");
        b.obb = Shared.Obj("obb", b.transform, false);

        SoundController s = Shared.Make<SoundController>("sound");
        s.music = Shared.Make<AudioSource>("music", s.transform);
        s.effect = Shared.Make<AudioSource>("effect", s.transform);
        s.bgClips = new[] { "bg_map" }.Concat(Enumerable.Range(1, 7).Select(i => "bg_battle_" + i)).Select(Shared.Clip).ToArray();
        s.effectClips = new[] { "button" }.Concat(Enumerable.Range(1, 7).Select(i => "block_" + i))
            .Concat(new[] { "wrongWord", "useItem", "drinkItem", "buy", "sell", "victory", "defeated" }).Select(Shared.Clip).ToArray();

        main_menu m = Shared.Make<main_menu>("menu");
        m.optionBoard = Shared.OptionBoard(m.transform);
        m.creditBoard = Shared.Obj("creditBoard", m.transform, false);
        m.textRun = Shared.Label("textRun", m.creditBoard.transform, "Credits").gameObject;
        m.textRun.transform.localPosition = new Vector3(0, -350, 0);

        stringWriter w = Shared.Make<stringWriter>("credits", m.textRun.transform);
        w.gameObject.AddComponent<Collider2D>();
        Shared.Obj("lines", w.transform, false);
        GameObject glyph = Engine.NewPrefab("glyph");
        glyph.AddComponent<SpriteRenderer>().sprite = Shared.Sp("glyph");
        w.txtPref = glyph;
        w.txtSpace = 0.1f;
        w.spaceWith = 0.5f;
        w.spaceHeight = 1.5f;
        w.sprite_char = "abcdefghijklmnopqrstuvwxyz".Select(c => Shared.Sp("char_" + c)).ToArray();
        w.sprite_num = Shared.Sps("digit_", 10);
        w.sprite_syntax = new[] { "dot", "comma", "exclamation", "question", "colon", "at", "slash" }.Select(n => Shared.Sp("syntax_" + n)).ToArray();
        w.textShow = creditLines;
    }
}
