/*
 * One fighter of the battle, on each fighter prefab. It holds the fighter's stats and blood, runs
 * its attack (a step halfway to the target, the body's "attack_N" clip, the hit at the clip's
 * middle and the step back at its end) and keeps every effect that items and hits give it: held
 * bonuses used by its next hits, poison, bleed and regen counted by turns, stun counted by lost
 * turns, and drunk, scared, headAche and slowDown counted by seconds. Each effect shows its icon
 * on the listStatus of the fighter's Canvas. gameControll sets isPlayer, pos_start, target and the
 * bars after it makes the fighter, so Start reads the blood only then.
 */
using UnityEngine;
using UnityEngine.UI;

public class characterControll : MonoBehaviour
{
    public enum typeAttack { nomal, poison, bleed, stun, drunk, scared, headAche, slowDown, dull }

    public string charName;
    public float oldBlood;
    public float damage;
    public float defend;
    public float resistance;
    public float lucky;
    public float critical;
    public typeAttack attack_type_1;
    public typeAttack attack_type_2;
    public typeAttack attack_type_3;
    public float diffDistance;
    public listStatus status;
    [HideInInspector]
    public bool isPlayer;
    [HideInInspector]
    public GameObject pos_start;
    [HideInInspector]
    public GameObject target;
    [HideInInspector]
    public GameObject bloodBar;
    [HideInInspector]
    public GameObject magicBar;
    [HideInInspector]
    public bool headAche, drunk, scared, slowDown;
    [HideInInspector]
    public bool this_turn;

    // Icon indexes in the statusSp of listStatus.
    private const int iconPoison = 0;
    private const int iconBleed = 1;
    private const int iconStun = 2;
    private const int iconDrunk = 3;
    private const int iconScared = 4;
    private const int iconHeadAche = 5;
    private const int iconSlowDown = 6;
    private const int iconDull = 7;
    private const int iconBerserk = 8;
    private const int iconAvoiding = 9;
    private const int iconResist = 10;
    private const int iconDamage = 11;
    private const int iconDefend = 12;
    private const int iconLucky = 13;
    private const int iconTurn = 14;
    private const int iconRegen = 15;
    private const int iconBlood = 16;
    // A timed icon is hidden when its seconds end, so it is shown for more turns than a battle has.
    private const int iconUntilHidden = 1000;
    // Poison, bleed and regen each last this many of the fighter's turns.
    private const int effectTurns = 3;

    private gameControll gc;
    private Animator anim;
    private float blood;
    private bool dead;

    // What the attack under way was started with.
    private float percentDam;
    private typeAttack kindAttack;

    // Held for the fighter's own next hits.
    private float damagePlus;
    private int numDamagePlus;
    private bool berserk;
    private bool dull;
    private float poisonArmed;
    private float bleedArmed;
    private int numTurnPlus;
    private float turnRate;

    // Held for the hits and effects the fighter takes.
    private float defendPlus;
    private int numDefendPlus;
    private float avoid;
    private int numResist;

    // Counted down by the fighter's own turns.
    private int stunTurns;
    private float poisonBlood;
    private int poisonTurns;
    private float bleedBlood;
    private int bleedTurns;
    private float regenBlood;
    private int regenTurns;

    // Counted down by seconds in Update.
    private float drunkTime;
    private float scaredTime;
    private float headAcheTime;
    private float slowDownTime;

    void Awake()
    {
        anim = transform.FindChild("body").GetComponent<Animator>();
    }

    void Start()
    {
        gc = GameObject.Find("GC").GetComponent<gameControll>();
        blood = oldBlood;
        bloodBar.GetComponent<Slider>().maxValue = oldBlood;
        showBloodBar();
    }

    void Update()
    {
        if (!gameControll.pauseGame)
        {
            if (drunk && runDown(ref drunkTime))
            {
                drunk = false;
                status.hideStatus(iconDrunk);
            }
            if (scared && runDown(ref scaredTime))
            {
                scared = false;
                status.hideStatus(iconScared);
            }
            if (headAche && runDown(ref headAcheTime))
            {
                headAche = false;
                status.hideStatus(iconHeadAche);
            }
            if (slowDown && runDown(ref slowDownTime))
            {
                slowDown = false;
                status.hideStatus(iconSlowDown);
            }
        }
    }

    /// <summary>
    /// Takes this frame's scaled time off the seconds and tells whether they have run out.
    /// </summary>
    bool runDown(ref float seconds)
    {
        seconds -= Time.deltaTime;
        if (seconds <= 0)
        {
            seconds = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// type picks the clip attack_1..attack_3; kind is the effect the hit gives the target. The
    /// hit itself comes later, from the clip's startSlowMotion event through animKeyAuto.
    /// </summary>
    public void Attack(float percentDam, int type, typeAttack kind)
    {
        this_turn = true;
        this.percentDam = percentDam;
        kindAttack = kind;
        myItween.moveTo(gameObject, (transform.position + target.transform.position) * 0.5f, 0.3f);
        anim.Play("attack_" + type);
    }

    /// <summary>
    /// The hit. Every bonus held for the next own hit is used here, whether the target dodges or
    /// not. A critical hit slows time to half until the clip's stopSlowMotion event.
    /// </summary>
    public void attackMiddle()
    {
        float dmg = damage * percentDam / 100;
        if (numDamagePlus > 0)
        {
            dmg = dmg * (100 + damagePlus) / 100;
            numDamagePlus--;
        }
        if (berserk)
        {
            dmg = dmg * 2;
            berserk = false;
        }
        if (dull)
        {
            dmg = dmg * 0.5f;
            dull = false;
        }
        if (Random.Range(0, 100) < critical)
        {
            dmg = dmg * 2;
            Time.timeScale = 0.5f;
        }
        float poisonHit = poisonArmed;
        float bleedHit = bleedArmed;
        poisonArmed = 0;
        bleedArmed = 0;

        characterControll tar = target.GetComponent<characterControll>();
        bool dodged = Random.Range(0, 100) < tar.avoid;
        tar.avoid = 0;
        if (!dodged)
        {
            float lost = tar.takeHit(dmg);
            // The kind comes first, so a stronger poison or bleed armed by an item is the one
            // that stays.
            tar.getKindEffect(kindAttack, lost);
            if (poisonHit > 0)
            {
                tar.getPoison(lost * poisonHit / 100);
            }
            if (bleedHit > 0)
            {
                tar.getBleed(lost * bleedHit / 100);
            }
        }
    }

    /// <summary>
    /// Defence takes its percent off the hit, at most 90, with a held defend-up adding to it.
    /// Returns the blood lost.
    /// </summary>
    float takeHit(float dmg)
    {
        float def = defend;
        if (numDefendPlus > 0)
        {
            def += defendPlus;
            numDefendPlus--;
        }
        if (def > 90)
        {
            def = 90;
        }
        float lost = dmg * (100 - def) / 100;
        loseBlood(lost);
        status.showBlood(lost);
        return lost;
    }

    /// <summary>
    /// A hit of each kind gives what the item of that name gives; poison and bleed take their
    /// percent of the blood this hit took.
    /// </summary>
    void getKindEffect(typeAttack kind, float lost)
    {
        if (kind == typeAttack.poison)
        {
            getPoison(lost * 10 / 100);
        }
        else if (kind == typeAttack.bleed)
        {
            getBleed(lost * 80 / 100);
        }
        else if (kind == typeAttack.stun)
        {
            getStun(1);
        }
        else if (kind == typeAttack.drunk)
        {
            getDrunk(10);
        }
        else if (kind == typeAttack.scared)
        {
            getScare(10);
        }
        else if (kind == typeAttack.headAche)
        {
            getHeadAche(10);
        }
        else if (kind == typeAttack.slowDown)
        {
            getSlowdown(10);
        }
        else if (kind == typeAttack.dull)
        {
            getdull();
        }
    }

    void getPoison(float bloodPerTurn)
    {
        if (blockEffect())
        {
            return;
        }
        poisonBlood = bloodPerTurn;
        poisonTurns = effectTurns;
        status.showStatus(iconPoison, effectTurns);
    }

    void getBleed(float bloodPerTurn)
    {
        if (blockEffect())
        {
            return;
        }
        bleedBlood = bloodPerTurn;
        bleedTurns = effectTurns;
        status.showStatus(iconBleed, effectTurns);
    }

    /// <summary>
    /// A held resist blocks first and is used up; without one, resistance is the percent chance
    /// to block. A block flashes the resist icon.
    /// </summary>
    bool blockEffect()
    {
        if (numResist > 0)
        {
            numResist--;
            status.showStatus(iconResist, -1);
            return true;
        }
        if (Random.Range(0, 100) < resistance)
        {
            status.showStatus(iconResist, -1);
            return true;
        }
        return false;
    }

    void loseBlood(float val)
    {
        blood -= val;
        if (blood <= 0)
        {
            blood = 0;
        }
        showBloodBar();
        if (blood <= 0 && !dead)
        {
            dead = true;
            if (isPlayer)
            {
                gc.loose();
            }
            else
            {
                gc.win();
            }
        }
    }

    void gainBlood(float val)
    {
        blood += val;
        if (blood > oldBlood)
        {
            blood = oldBlood;
        }
        showBloodBar();
    }

    void showBloodBar()
    {
        bloodBar.GetComponent<Slider>().value = blood;
    }

    /// <summary>
    /// The end of the attack clip: the fighter steps back and the turn passes, or stays when an
    /// extra turn is held or the turn-rate chance comes up.
    /// </summary>
    public void animAttackOver()
    {
        this_turn = false;
        myItween.moveTo(gameObject, pos_start.transform.position, 0.3f);
        gc.showFollowCam(false, 0, null);
        bool keep = false;
        if (numTurnPlus > 0)
        {
            numTurnPlus--;
            keep = true;
        }
        else
        {
            keep = Random.Range(0, 100) < turnRate;
            turnRate = 0;
        }
        gc.changeTurn(keep);
    }

    /// <summary>
    /// Called when the fighter's turn comes: a stunned fighter loses it and uses one stun turn.
    /// </summary>
    public bool checkThisTurn()
    {
        if (stunTurns > 0)
        {
            stunTurns--;
            showStun();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Once a turn: poison and bleed take their blood and regen heals, each for its turns, then
    /// every icon counts down one turn.
    /// </summary>
    public void checkTurnEffect()
    {
        if (poisonTurns > 0)
        {
            poisonTurns--;
            loseBlood(poisonBlood);
            status.showBlood(poisonBlood);
        }
        if (bleedTurns > 0)
        {
            bleedTurns--;
            loseBlood(bleedBlood);
            status.showBlood(bleedBlood);
        }
        if (regenTurns > 0)
        {
            regenTurns--;
            gainBlood(regenBlood);
            status.showBlood(regenBlood);
        }
        status.checkTurnExit();
        // The stun icon counts lost turns, not turns played, so it is shown again with what is
        // left.
        if (stunTurns > 0)
        {
            status.showStatus(iconStun, stunTurns);
        }
    }

    void showStun()
    {
        if (stunTurns > 0)
        {
            status.showStatus(iconStun, stunTurns);
        }
        else
        {
            status.hideStatus(iconStun);
        }
    }

    public bool checkLuckyToGetItem()
    {
        return Random.Range(0, 100) < lucky;
    }

    public void pauseGame()
    {
        anim.speed = 0;
    }

    public void resumePause()
    {
        anim.speed = 1;
    }

    public void addBlood(float val)
    {
        gainBlood(val);
        status.showBlood(val);
        status.showStatus(iconBlood, -1);
    }

    /// <summary>
    /// The next num own hits do val percent more. A newer damage-up sets the percent for all the
    /// hits held.
    /// </summary>
    public void addDamage(float val, int num, bool drink)
    {
        damagePlus = val;
        numDamagePlus += num;
        status.showStatus(iconDamage, -1);
    }

    /// <summary>
    /// The next num hits taken meet val more percent of defence.
    /// </summary>
    public void addDefendPlus(float val, int num)
    {
        defendPlus = val;
        numDefendPlus += num;
        status.showStatus(iconDefend, -1);
    }

    public void getLucky(float val)
    {
        lucky += val;
        status.showStatus(iconLucky, -1);
    }

    /// <summary>
    /// The next own hit poisons the target for val percent of the blood it takes.
    /// </summary>
    public void usingPoison(float val)
    {
        poisonArmed = val;
    }

    /// <summary>
    /// The next own hit makes the target bleed val percent of the blood it takes.
    /// </summary>
    public void usingBleeding(float val)
    {
        bleedArmed = val;
    }

    public void getBerserk()
    {
        berserk = true;
        status.showStatus(iconBerserk, -1);
    }

    public void addEffectResist(int num)
    {
        numResist += num;
        status.showStatus(iconResist, -1);
    }

    /// <summary>
    /// Given by the other fighter: this fighter's next own hit does half.
    /// </summary>
    public void getdull()
    {
        if (blockEffect())
        {
            return;
        }
        dull = true;
        status.showStatus(iconDull, -1);
    }

    public void getStun(int num)
    {
        if (blockEffect())
        {
            return;
        }
        stunTurns += num;
        showStun();
    }

    public void getDrunk(float val)
    {
        if (blockEffect())
        {
            return;
        }
        drunk = true;
        drunkTime = val;
        status.showStatus(iconDrunk, iconUntilHidden);
    }

    public void getScare(float val)
    {
        if (blockEffect())
        {
            return;
        }
        scared = true;
        scaredTime = val;
        status.showStatus(iconScared, iconUntilHidden);
    }

    public void getHeadAche(float val)
    {
        if (blockEffect())
        {
            return;
        }
        headAche = true;
        headAcheTime = val;
        status.showStatus(iconHeadAche, iconUntilHidden);
    }

    public void getSlowdown(int num)
    {
        if (blockEffect())
        {
            return;
        }
        slowDown = true;
        slowDownTime = num;
        status.showStatus(iconSlowDown, iconUntilHidden);
    }

    public void decreaseHeadAche(float val)
    {
        headAcheTime -= headAcheTime * val / 100;
    }

    public void decreaseDrunk(float val)
    {
        drunkTime -= drunkTime * val / 100;
    }

    public void decreaseScare(float val)
    {
        scaredTime -= scaredTime * val / 100;
    }

    public void decreasePoison(float val)
    {
        poisonBlood -= poisonBlood * val / 100;
    }

    public void decreaseBleed(float val)
    {
        bleedBlood -= bleedBlood * val / 100;
    }

    public void decreaseStun(int num)
    {
        stunTurns -= num;
        if (stunTurns < 0)
        {
            stunTurns = 0;
        }
        showStun();
    }

    public void getTurn(int num)
    {
        numTurnPlus += num;
        status.showStatus(iconTurn, -1);
    }

    /// <summary>
    /// val percent chance to keep the turn after the next own hit.
    /// </summary>
    public void getTurnRateLucky(float val)
    {
        turnRate = val;
        status.showStatus(iconTurn, -1);
    }

    /// <summary>
    /// Heals num x 10 at each of the fighter's next three turns.
    /// </summary>
    public void getIncreaseBloodByTime(int num)
    {
        regenBlood = num * 10;
        regenTurns = effectTurns;
        status.showStatus(iconRegen, effectTurns);
    }

    /// <summary>
    /// val percent chance to dodge the next hit taken.
    /// </summary>
    public void getAvoiding(float val)
    {
        avoid = val;
        status.showStatus(iconAvoiding, -1);
    }
}
