/// <summary>
/// Holds string constants that serve as keys for settings, counters, upgrade tiers and status
/// effects, so every place that reads or writes a value spells its key the same way. The class has
/// no state and no methods. Because each member is a const, its string is copied into each use when
/// compiled, so changing a value changes the key that all of that code uses.
/// </summary>
public class PrefsKeys
{
    public const string playerName = "player_name";
    public const string music = "music";
    public const string sound = "sound";
    public const string total_coin = "total_coin";
    public const string levelOpen = "level_open";
    /// <summary>
    /// Unlike most of its neighbours, this value carries a prefix, so code must use the constant
    /// rather than retype the member name.
    /// </summary>
    public const string activeTank = "TM_activeTank";
    public const string lastDate = "last_date";
    public const string hintNum = "num_hint";
    /// <summary>
    /// The number is part of the key, so each tier (10, 30, 50, 70) is stored under its own
    /// separate key.
    /// </summary>
    public const string bloodIncrease10 = "blood_increase_10";
    public const string bloodIncrease30 = "blood_increase_30";
    public const string bloodIncrease50 = "blood_increase_50";
    public const string bloodIncrease70 = "blood_increase_70";
    /// <summary>
    /// Damage tiers form two interleaved series, 10/20/30 and 15/25/35, and all six keys are
    /// distinct.
    /// </summary>
    public const string damageIncrease10 = "damage_increase_10";
    public const string damageIncrease20 = "damage_increase_20";
    public const string damageIncrease30 = "damage_increase_30";
    public const string damageIncrease15 = "damage_increase_15";
    public const string damageIncrease25 = "damage_increase_25";
    public const string damageIncrease35 = "damage_increase_35";
    public const string defendIncrease10 = "defend_increase_10";
    public const string defendIncrease30 = "defend_increase_30";
    public const string defendIncrease50 = "defend_increase_50";
    public const string defendIncrease70 = "defend_increase_70";
    public const string poison10 = "poison_10";
    public const string poison30 = "poison_30";
    public const string poison50 = "poison_50";
    public const string poison70 = "poison_70";
    public const string stun1 = "stun_1";
    public const string stun2 = "stun_2";
    public const string stun3 = "stun_3";
    public const string berserk = "berserk";
    public const string bleed = "bleed";
    public const string dull = "dull";
    public const string resistEffect1 = "resist_effect_1";
    public const string resistEffect2 = "resist_effect_2";
    public const string resistEffect3 = "resist_effect_3";
    public const string headAche = "head_ache";
    public const string slowDown = "slow_down";
    public const string drunk = "drunk";
    /// <summary>
    /// Keys match by value, not member name, so renaming the member keeps the key while editing the
    /// string does not.
    /// </summary>
    public const string scared = "scares";
    public const string avoiding = "avoiding";

    /// <summary>
    /// From here on, values mix upper and lower case and must be kept exactly as written.
    /// </summary>
    public const string increaseLucky30 = "increase_Lucky_30";
    public const string increaseLucky50 = "increase_Lucky_50";
    public const string increaseLucky70 = "increase_Lucky_70";
    public const string increaseTurn = "increase_Turn";
    public const string increaseTurnRate = "increase_TurnRate";
    public const string decreaseBleed = "decrease_Bleed";
    public const string decreaseStun = "decrease_Stun";
    public const string decreaseScare = "decrease_Scare";
    public const string decreaseHeadAche = "decrease_HeadAche";
    public const string decreaseDrunk = "decrease_Drunk";
    public const string decreasePoison = "decrease_Poison";
    public const string increaseBloodByTime = "increase_BloodByTime";


}
