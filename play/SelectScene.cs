/*
 * Scene 1, the character select: the engine's part, standing in for Unity's scene file. Lays out
 * loading and select (sellectChar) with one name Text, description Text, ability Image and worm
 * object for each of the 7 worms (all inactive: sellectChar shows the chosen one), each named for
 * the worm, and its options board.
 */
using System.Linq;
using UnityEngine;

public static class SelectScene
{
    public static void Build()
    {
        Shared.Loading();

        sellectChar sc = Shared.Make<sellectChar>("select");
        Shared.Fighter[] worms = Shared.Fighters.Take(7).ToArray();
        sc.wormName = Group("wormName", sc.transform, worms, (f, p) => Shared.Label(f.name, p, f.name, false).gameObject);
        sc.worm_desCript = Group("wormDescript", sc.transform, worms, (f, p) => Shared.Label(f.name, p,
            "blood " + f.blood + ", damage " + f.damage + ", defend " + f.defend + "%, resistance " + f.resistance
            + "%, lucky " + f.lucky + "%, critical " + f.critical + "%, big words: " + f.kind, false).gameObject);
        sc.worm_ability_image = Group("wormAbility", sc.transform, worms, (f, p) => Shared.Pic(f.name, p, "ability_" + f.kind, false).gameObject);
        sc.worms = Group("worms", null, worms, (f, p) => Shared.Obj(f.name, p, false));
        sc.optionBoard = Shared.OptionBoard(sc.transform);
    }

    /// <summary>
    /// An object named name holding one child per worm, made by make.
    /// </summary>
    static GameObject[] Group(string name, Transform parent, Shared.Fighter[] worms, System.Func<Shared.Fighter, Transform, GameObject> make)
    {
        Transform g = Shared.Obj(name, parent).transform;
        return worms.Select(f => make(f, g)).ToArray();
    }
}
