/*
 * Runs one level of a turn-based battle in which the player spells words from a 5x5 grid of letter
 * boxes and each accepted word makes the player's character attack a computer-controlled opponent.
 * Start builds the grid and fills it with the shuffled letters of random dictionary words. It also
 * spawns both fighters with level-based bonuses and loads the saved inventory and the shop
 * catalogue. Update counts down the player's turn and hands control to the secondPlayerAttacking
 * coroutine when time runs out. Letters move between list_box (the grid) and list_box_choose (the
 * word being built), and submitting a word clears the used letters, refills the hidden boxes and
 * may drop an item on the board. Inventory rows in list_items and quick-use slots in
 * list_items_buttons point at each other through indexButControll, and item counts and coins are
 * written to PlayerPrefs by savePref.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Holds all per-level state. Most public methods take an index whose meaning depends on layouts
/// built here: grid order for board boxes, list position for chosen letters, and sorted row
/// position for inventory items.
/// </summary>
public class gameControll : MonoBehaviour
{
    public GameObject boxPref;
    public GameObject hightLightboxPref;
    public GameObject itemPref;
    public GameObject itemShopPref;
    public GameObject itemWinPref;
	public GameObject itemLoosePref;
	/// <summary>
	/// Parent of the 25 grid boxes; showWordBoard toggles it off when a word is submitted or the
	/// robot plays, and changeTurn turns it back on.
	/// </summary>
	public Transform words_board;
	/// <summary>
	/// Parent of the chosen-letter row; every grid box gets it as tar_pos in createBox.
	/// </summary>
	public Transform choosen_par;
	/// <summary>
	/// Parent of the pooled highlight objects that showHightLightBox places over an accepted word.
	/// </summary>
	public Transform hight_light_par;
    /// <summary>
    /// Background sprites indexed by changeBgBox for every chosen box.
    /// </summary>
    public Sprite[] boxBgSprites;
    public Transform items_par_inven;
    public Transform items_par_shop;
    public Transform items_par_win;
	public Transform items_par_loose;
	public GameObject inventory;
    public GameObject shop;
    public GameObject optionBoard;
    public GameObject resignBoard;
    public GameObject winBoard;
    public GameObject winBoardAll;
    public GameObject looseBoard;
    /// <summary>
    /// Shows timeWaitPlayer against a maxValue of timePerTurn, which plus_info_by_level sets.
    /// </summary>
    public Slider slideTimeTurn;
    /// <summary>
    /// Expected order, as createPlayer assigns it: player blood, player magic, robot blood, robot
    /// magic; entries 1 and 3 also receive the character names in their Text child.
    /// </summary>
    public GameObject[] bars;
    /// <summary>
    /// Loaded from PlayerPrefs in Start and written back only in savePref; shop purchases subtract
    /// from it, while sales and wins add to it.
    /// </summary>
    public float total_coin;
    /// <summary>
    /// Coins for winning this level, set from getCoinLevel in Start and shown on both end boards.
    /// </summary>
    private float coinLevel;
    /// <summary>
    /// Static, so the value survives the scene reloads done through loadingScenes; 0 (the default
    /// on first launch) is read as level 1, and buttonClick(14) increments it before reloading.
    /// </summary>
    public static int this_level;
    /// <summary>
    /// The 25 grid boxes in creation order; index i is row i / 5 and column i % 5, and it equals
    /// both the box name and the argument its click listener passes to boxClick.
    /// </summary>
    List<GameObject> list_box = new List<GameObject>();
    /// <summary>
    /// Letters of the word being built, in reading order; a box's list position is the argument its
    /// listener passes to choosenBoxClick, so removals must rebind the listeners.
    /// </summary>
    List<GameObject> list_box_choose = new List<GameObject>();
    /// <summary>
    /// Pool of highlight objects, grown on demand by showHightLightBox and never shrunk; unused
    /// ones are only deactivated.
    /// </summary>
    List<GameObject> list_hight_light_bg = new List<GameObject>();
    public Sprite[] spriteItems;
    /// <summary>
    /// Length of the last accepted word, or 0 when there is none. Update flashes the chosen row
    /// while it is above 0, buttonClick(1) only submits at 3 or more, and the robot's turn reuses
    /// it for its random word length.
    /// </summary>
    public int num_word_valid;
    /// <summary>
    /// Count of letters picked in the current turn; it selects the "block_N" sound in boxClick, is
    /// set to the word length when a word is accepted, and is reset by firstCharacterAttack.
    /// </summary>
    private int numWordFly;
    /// <summary>
    /// Inventory rows kept in sortItems order; a row's position is the index baked into its three
    /// button listeners and the value quick slots store in indexButControll.
    /// </summary>
    public List<GameObject> list_items = new List<GameObject>();
    List<GameObject> list_items_shop = new List<GameObject>();
    List<GameObject> list_items_reward = new List<GameObject>();
    /// <summary>
    /// Quick-use slots. A slot whose this_type is none is empty; otherwise its indexButControll is
    /// the list_items row it mirrors. itemInventUseClick puts drinks in slots 0 and 1 and other
    /// items in slot 2 and above.
    /// </summary>
    public List<GameObject> list_items_buttons = new List<GameObject>();
    private string[] listChars = new string[]{ "a", "b", "c", "d", "e","f","g","h","i","j","k","l","m","n","o","p","q","r","s", "t", "u", "v", "w", "x", "y", "z" };
    private string[] listChars_1 = new string[] {  "a", "e",  "i",  "o", "u" };
    private string[] listChars_2 = new string[] { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "n", "p","q","r",  "s", "t", "v", "w", "x", "y", "z" };
    /// <summary>
    /// Must equal the letter count from addCharValueToBoxes: 4 words of 3 + 2 of 4 + 1 of 5 = 12 +
    /// 8 + 5 = 25.
    /// </summary>
    private int numBoxes=25;
    private Vector3 pos_player = new Vector3(-3, 0.8f, 0);
    private Vector3 pos_robot = new Vector3(3, 0.8f, 0);
    /// <summary>
    /// True during the robot's turn and after win or loose; while set, boxClick ignores clicks and
    /// Update stops the turn timer.
    /// </summary>
    public bool secondPlayerTurn;
    private bool wordMoving;
    /// <summary>
    /// Static pause flag read by Update and most click handlers; pause() also forwards the state to
    /// both characters.
    /// </summary>
    public static bool pauseGame;
    public GameObject[] character_Pref;
    /// <summary>
    /// Item catalogue filled in the inspector. Lookups use SingleOrDefault on (type, value,
    /// isDrink), so each such combination must appear at most once, and createSingleItem skips any
    /// combination that is missing here.
    /// </summary>
    public List<itemInfo> all_item = new List<itemInfo>();
    [HideInInspector]
    public characterControll player, robot;
    public GameObject main_cam;
    public FollowTarget camFollow;
    /// <summary>
    /// Static index into character_Pref for the player's character, kept across scene loads like
    /// this_level.
    /// </summary>
    public static int playerIndex;
    /// <summary>
    /// Index into character_Pref for the opponent, derived from the level in Start.
    /// </summary>
    public int robotIndex;
    private float[] char_plus = new float[] { 0,0,0,0};
    /// <summary>
    /// Robot stat bonuses in the order createPlayer adds them: blood, damage, defend, resistance,
    /// lucky, critical. plus_info_by_level fills at most one slot per level.
    /// </summary>
    private float[] robo_plus = new float[] { 0,0,0,0,0,0};
    /// <summary>
    /// Seconds allowed for the player's turn; Awake sets 30 and plus_info_by_level may lower it for
    /// high levels.
    /// </summary>
    public float timePerTurn;
    /// <summary>
    /// Seconds spent in the current player turn. Update ends the turn when it passes timePerTurn,
    /// and buttonClick(2) sets it to timePerTurn - 1 so the turn ends about a second later.
    /// </summary>
    public float timeWaitPlayer;
    /// <summary>
    /// Word-length limits for the player's attack types in firstCharacterAttack: up to 4 letters
    /// gives type 1, 5 gives type 2, and longer gives type 3.
    /// </summary>
    private int[] w_require_by_level = new int[] { 4,5,7};
    /// <summary>
    /// Set by win and loose; stops the timer in Update and makes changeTurn do nothing.
    /// </summary>
    private bool gameEnd;
    /// <summary>
    /// Raised when the robot's turn starts and lowered if the turn is handed back early.
    /// </summary>
    public bool cannotClick;
    public GameObject[] pos_start;
    public Text[] cointText;
    /// <summary>
    /// Quick slot clicked while paused; itemInventUseClick uses it as the target when no empty slot
    /// of the right kind exists.
    /// </summary>
    private int indexButItemChoose;
    /// <summary>
    /// Seconds since the last flash step of an accepted word's boxes.
    /// </summary>
    private float timeHighlight;
    /// <summary>
    /// Background index used for the flash; Update alternates it between 1 and 2.
    /// </summary>
    private int bgIndex;
    /// <summary>
    /// Set after the final level is won; the next mouse release in Update loads scene 0.
    /// </summary>
    private bool finishAll;
    /// <summary>
    /// Static tutorial flag; while set, Update freezes the turn timer and only a click after 3
    /// seconds clears it.
    /// </summary>
    public static bool showTut;
    public GameObject tutImage;
    /// <summary>
    /// Seconds the tutorial image has been shown, used to ignore clicks during its first 3 seconds.
    /// </summary>
    private float timeRunTut;
    private void Awake()
    {
        // Runs before Start, so plus_info_by_level can still lower this value for high levels.
        this.timePerTurn = 30;
    }
    // Use this for initialization
    void Start()
    {
        // Start order matters. The grid must exist before letters and listeners are added, and
        // robot bonuses must be computed before createPlayer applies them.
        pauseGame = false;
        total_coin = PlayerPrefs.GetFloat("total_coin");
        // A static int is 0 until a level is chosen, so 0 is read as level 1.
        gameControll.this_level = (gameControll.this_level == 0) ? 1 : gameControll.this_level;
        // Cycles opponents with the level: level 1 gives 0 + 0 = 0, level 7 gives 0 + 6 = 6, level
        // 9 gives 1 + 0 = 1, and level 16 gives 2 + (0 - 1) = 1.
        this.robotIndex = gameControll.this_level / 8 % 8 + (gameControll.this_level % 8 - 1);
        // createBox fills list_box, which addCharValueToBoxes and addEventToBox both index, so it
        // has to run first.
        this.createBox();
        this.addCharValueToBoxes();
        this.addEventToBox();
        // robo_plus has to be filled before createPlayer adds it to the robot's stats.
        this.plus_info_by_level();
        this.createPlayer();
        // The returned count is discarded; the call only logs how many disjoint words the starting
        // board holds.
        this.checkValidWordsInBoard2(0);
        this.createItemsInvent();
        this.createItemShop();
        this.coinLevel = getCoinLevel();
        // Maps the level onto background tracks 1 to 7, with multiples of 7 going to 7: level 8
        // plays track 1 and level 14 plays track 7.
        int indexBG = (gameControll.this_level % 7 == 0) ? 7 : gameControll.this_level % 7;
        SoundController.playBground(indexBG);
        this.showCoin();
        // The tutorial image stays up until Update sees a click after 3 seconds.
        if (showTut)
        {
            tutImage.SetActive(true);
        }
    }
    public void showCoin()
    {
        // Both coin labels show the same total; call this after every change to total_coin.
        this.cointText[0].text = this.total_coin.ToString();
        this.cointText[1].text = this.total_coin.ToString();
    }
    /// <summary>
    /// Coin reward grows by 10 per level above the first: level 1 pays 100 and level 12 pays 100 +
    /// 11 * 10 = 210.
    /// </summary>
    private float getCoinLevel()
    {
        this.coinLevel = 100 + (gameControll.this_level - 1) * 10;
        return this.coinLevel;
    }
    /// <summary>
    /// Gives the robot one stat bonus chosen by level % 7 and scaled by the completed cycles of 7
    /// (level / 7, integer division). It also shortens the turn time for high levels.
    /// </summary>
    private void plus_info_by_level()
    {
        
        // Each remainder picks one stat; remainders 1 and 6 share the damage slot. Example: level
        // 15 has remainder 1, so robo_plus[1] = (15 / 7) * 5 = 10 extra damage; levels 1 to 6 get
        // 0 because 15 / 7 is 2 but 6 / 7 is 0.
        if(gameControll.this_level%7 == 0)
        {
            this.robo_plus[0] = (gameControll.this_level / 7) * 10;
        }
        else if (gameControll.this_level % 7 == 1 || gameControll.this_level % 7 == 6)
        {
            this.robo_plus[1] = (gameControll.this_level / 7) * 5;
        }
        else if (gameControll.this_level % 7 == 2 )
        {
            this.robo_plus[2] = (gameControll.this_level / 7) * 4;
        }
        else if (gameControll.this_level % 7 == 3 )
        {
            this.robo_plus[3] = (gameControll.this_level / 7) * 10;
        }
        else if (gameControll.this_level % 7 == 4)
        {
            this.robo_plus[4] = (gameControll.this_level / 7) * 8;
        }
        else if (gameControll.this_level % 7 == 5)
        {
            this.robo_plus[5] = (gameControll.this_level / 7) * 7;
        }
        // Levels 20 to 39 get 25 seconds per turn, levels 40 and above get 20, and lower levels
        // keep the 30 set in Awake.
        if(gameControll.this_level >= 40)
        {
            this.timePerTurn = 20;
        }else if (gameControll.this_level >= 20)
        {
            this.timePerTurn = 25;
        }
        // Keeps the slider's full range equal to the turn length so a full bar means time is up.
        this.slideTimeTurn.maxValue = this.timePerTurn;
    }
    // Update is called once per frame
    void Update()
    {
        if (!gameEnd)
        {
            // The timer and the flash advance only on the player's turn, with no pause and no
            // tutorial.
            if (!pauseGame && !showTut)
            {
                if (!secondPlayerTurn)
                {
                    timeWaitPlayer += Time.deltaTime;
                    this.slideTimeTurn.value = this.timeWaitPlayer;
                    // secondPlayerAttack starts a coroutine whose first step runs immediately and
                    // sets secondPlayerTurn and resets timeWaitPlayer, so this fires only once per
                    // timeout.
                    if (this.timeWaitPlayer > this.timePerTurn)
                    {
                        this.secondPlayerAttack(0);
                    }
                    // While an accepted word is waiting to be submitted, its boxes switch
                    // background every 0.2 seconds.
                    if (num_word_valid > 0)
                    {
                        this.timeHighlight += Time.deltaTime;
                        if(this.timeHighlight >= 0.2f)
                        {
                            this.timeHighlight = 0;
                            this.bgIndex++;
                            // The index goes 1, 2, 1, 2 and so on; 0 is the plain background that
                            // showHightLightBox restores.
                            if(this.bgIndex == 3)
                            {
                                this.bgIndex = 1;
                            }
                            for (int i = 0; i < list_box_choose.Count; i++)
                            {
                                this.list_box_choose[i].GetComponent<boxControll>().changeBgSprite(this.bgIndex);
                            }
                        }
                    }
                }
            }
            // Space pauses and C resumes, but only while the game has not ended.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                pause(true);
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                pause(false);
            }
        }
        // Only set after the last level is won; the first mouse release returns to scene 0, and
        // the flag is cleared so it loads only once.
        if (this.finishAll && Input.GetMouseButtonUp(0))
        {
            loadingScenes.instance.loadingScene(0);
            this.finishAll = false;
        }
        if (showTut)
        {
            timeRunTut += Time.deltaTime;
            // Clicks during the first 3 seconds of the tutorial are ignored.
            if (Input.GetMouseButtonUp(0) && this.timeRunTut >= 3)
            {
                gameControll.showTut = false;
                this.tutImage.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Sets the global flag and tells both characters, so their own timers or animations stop and
    /// start with the board.
    /// </summary>
    public void pause(bool val)
    {
        if (val)
        {
            pauseGame = true;
            this.player.pauseGame();
            this.robot.pauseGame();
        }
        else
        {
            pauseGame = false;
            this.player.resumePause();
            this.robot.resumePause();
        }
    }
    /// <summary>
    /// Spawns the player and robot prefabs under the "characters" object at their start points, and
    /// links each to the other as its target. It also assigns the UI bars and applies the level
    /// bonuses to the robot.
    /// </summary>
    public void createPlayer()
    {
        GameObject holder = GameObject.Find("characters");
        GameObject playerObject = Instantiate(this.character_Pref[gameControll.playerIndex], this.pos_start[0].transform.position, Quaternion.identity, holder.transform);
        GameObject robotObject = Instantiate(this.character_Pref[robotIndex], this.pos_start[1].transform.position, Quaternion.identity,holder.transform);
        this.player = playerObject.GetComponent<characterControll>();
        this.robot = robotObject.GetComponent<characterControll>();
        // The bodies are turned -90 and +90 degrees about Y so the two characters face each other.
        robotObject.transform.FindChild("body").rotation = Quaternion.Euler(0, -90, 0);
        playerObject.transform.FindChild("body").rotation = Quaternion.Euler(0, 90, 0);
        playerObject.transform.GetComponent<characterControll>().isPlayer = true;

        // Only the player's canvas is shifted, by its diffDistance along x.
        playerObject.transform.FindChild("Canvas").transform.position = playerObject.transform.FindChild("Canvas").transform.position + new Vector3(this.player.diffDistance, 0, 0);
        this.player.pos_start = this.pos_start[0];
        this.robot.pos_start = this.pos_start[1];
        // Each character's target is the other one, which is what their attacks are aimed at.
        this.player.target = robotObject;
        this.robot.target = playerObject;
        this.player.bloodBar = bars[0];
        this.player.magicBar = bars[1];
        bars[1].transform.FindChild("Text").GetComponent<Text>().text = this.player.charName;
        this.robot.bloodBar = bars[2];
        this.robot.magicBar = bars[3];
        bars[3].transform.FindChild("Text").GetComponent<Text>().text = this.robot.charName;
        // The bonuses are added on top of the prefab's stats; at most one is non-zero for a given
        // level.
        this.robot.oldBlood += this.robo_plus[0];
        this.robot.damage += this.robo_plus[1];
        this.robot.defend += this.robo_plus[2];
        this.robot.resistance += this.robo_plus[3];
        this.robot.lucky += this.robo_plus[4];
        this.robot.critical += this.robo_plus[5];
        // Both overhead canvases get the main camera reference for their lookToCam components.
        this.player.transform.FindChild("Canvas").GetComponent<lookToCam>().main_cam = this.main_cam;
        this.robot.transform.FindChild("Canvas").GetComponent<lookToCam>().main_cam = this.main_cam;
    }
    /// <summary>
    /// Dispatches every menu and board button by its number; the numbers are fixed in the UI setup,
    /// so renumbering here breaks those bindings.
    /// </summary>
    public void buttonClick(int num)
    {
        SoundController.buttonClick();
        if (num == 1)
        {
            if (!pauseGame){
                // A head-ache state blocks submitting a word.
                if (this.player.headAche){
                    return;
                }
                // The submit steps run in order. Items on the chosen letters are collected first,
                // then the letters are destroyed and the emptied grid boxes are wiped, the attack
                // starts, and the hidden boxes get new letters before the board items are reset.
                if (this.num_word_valid >= 3)
                {
                    this.timeWaitPlayer = 0;
                    this.showWordBoard(false);
                    this.showHightLightBox(false);
                    // checkItems reads list_box_choose, so it must run before clearChoosenWords
                    // empties that list.
                    this.checkItems(true);
                    this.clearChoosenWords();
                    // Hidden boxes are wiped and then refilled by createCharForHiddenBox further
                    // down, which picks only boxes still marked hidden.
                    this.clearValueHiddenBox();
                    this.clearMovintBox();
                    this.firstCharacterAttack();
                    this.createCharForHiddenBox();
                    this.clearBoxItemAll();
                    this.createItemForBox();
                }
            }
        }
        else if (num == 2)
        { 
            // Refreshing the letters is also blocked by head ache, even while paused.
            if (this.player.headAche){
                    return;
                }
            // A refresh is only allowed on the player's unpaused turn with no letters chosen,
            // because chosen boxes still point back at grid positions.
            if (!pauseGame && !secondPlayerTurn && this.list_box_choose.Count == 0)
            {
                this.addCharValueToBoxes();
                // Refreshing costs the turn: the timer is pushed to one second before the limit,
                // so Update hands over to the robot about a second later.
                this.timeWaitPlayer = this.timePerTurn - 1;
            }
        }
        else if (num == 3)
        {
            // Opening options or the inventory pauses both characters first.
            pause(true);
            this.showOption(true);
        }
        else if (num == 4)
        {
            pause(true);
            this.showInventory(true);
        }
        else if (num == 5)
        {
            // Saves inventory and coins, then reloads with scene argument -1.
            savePref();
            loadingScenes.instance.loadingScene(-1);
        }
        else if (num == 6)
        {
            // Swaps the options board for the resign confirmation; pauseGame stays set.
            this.showOption(false);
            this.showResign(true);
        }
        else if (num == 7)
        {
            // Closing options is the only path here that resumes from the options board.
            this.showOption(false);
            pause(false);
        }else if(num == 8)
        {
            // Backing out of resign returns to the options board, still paused.
            this.showOption(true);
            this.showResign(false);
        }else if(num == 9)
        {
            // Confirming resign saves and loads scene 0 without calling loose, so no reward is
            // rolled.
            this.showResign(false);
            this.savePref();
            loadingScenes.instance.loadingScene(0);
        }else if(num == 10)
        {
            pause(false);
            this.showShop(false);
        }else if (num == 11)
        {
            pause(false);
            this.showInventory(false);
        }else if(num == 12)
        {
            // These two swap between shop and inventory without changing the pause state.
            this.showShop(false);
            this.showInventory(true);
        }else if(num == 13)
        {
            this.showShop(true);
            this.showInventory(false);
        }else if(num == 14)
        {
            // Next level: the static this_level is incremented before the reload, and Start picks
            // it up.
            gameControll.this_level++;
            loadingScenes.instance.loadingScene(-1);
        }else if(num == 15)
        {
            loadingScenes.instance.loadingScene(-1);
        }
        else if (num == 16)
        {
            loadingScenes.instance.loadingScene(1);
        }else if (num == 17)
        {
            loadingScenes.instance.loadingScene(1);
        }
        else if (num == 18)
        {
            // The toggle's new state comes back from SoundController and chooses which of the two
            // child icons, "1" or "2", is visible.
            bool statusMusic = SoundController.musicButtonClick();
            this.optionBoard.transform.FindChild("btnMusic").FindChild("1").gameObject.SetActive(!statusMusic);
            this.optionBoard.transform.FindChild("btnMusic").FindChild("2").gameObject.SetActive(statusMusic);
        }
        else if (num == 19)
        {
            bool statusMusic = SoundController.effectButtonClick();
            this.optionBoard.transform.FindChild("btnSound").FindChild("1").gameObject.SetActive(!statusMusic);
            this.optionBoard.transform.FindChild("btnSound").FindChild("2").gameObject.SetActive(statusMusic);
        }
        else
        {

        }
    }
    /// <summary>
    /// Quick-slot buttons are numbered from 1. During play a click uses the slot's item; while
    /// paused (for example in the inventory) it only records the slot, which itemInventUseClick may
    /// then fill.
    /// </summary>
    public void buttonItemClick(int num)
    {
        if (!pauseGame)
        {
            if (this.player.headAche)
            {
                return;
            }
            this.usingItem(num - 1);
        }
        else
        {
            this.indexButItemChoose = num - 1;
        }
    }
    /// <summary>
    /// Lays out numBoxes grid boxes five per row, 124 units apart, starting at local (-248, 434).
    /// </summary>
    public void createBox()
    {
        for (int i = 0; i < numBoxes; i++)
        {
            GameObject box = Instantiate(this.boxPref, Vector3.zero, Quaternion.identity, this.words_board.transform);
            int indexI = i / 5;
            int indexJ = i % 5;
            // Example: i = 7 gives row 1, column 2, so the position is (-248 + 248, 434 - 124) =
            // (0, 310).
            box.transform.localPosition = new Vector3(-248, 434, 0) + new Vector3(indexJ * 124, -indexI * 124, 0);
            box.GetComponent<boxControll>().isChoosen = false;
            // Every grid box is given the chosen row as its destination.
            box.GetComponent<boxControll>().tar_pos = this.choosen_par;
            // The name is the grid index.
            box.name = i.ToString();
            this.list_box.Add(box);
        }
    }
    /// <summary>
    /// Handles a click on grid box num on the player's unpaused turn. The box is sent off with
    /// beginFly, and any accepted word is cleared because the letters have changed.
    /// </summary>
    public void boxClick(int num)
    {
        if (!pauseGame && !secondPlayerTurn)
        {
            if (this.player.headAche)
            {
                return;
            }
            // Scared or slowed players pass true to the box motion calls.
            bool allSlow = (this.player.scared || this.player.slowDown) ? true : false;
            // Drunk players lose control of the pick: a random grid box that is visible, not
            // moving and not flying is sent instead of the clicked one.
            if (this.player.drunk)
            {
                List<GameObject> list_box_no_choose = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == false && s.GetComponent<boxControll>().moving == false && s.GetComponent<boxControll>().flying == false).ToList();
                num = Random.Range(0, list_box_no_choose.Count);
                list_box_no_choose[num].GetComponent<boxControll>().beginFly(allSlow);
                this.num_word_valid = 0;
                this.showHightLightBox(false);
            }
            else
            {
                this.num_word_valid = 0;
                this.list_box[num].GetComponent<boxControll>().beginFly(allSlow);
                this.showHightLightBox(false);
                // Each pick in the turn plays the next "block_N" sound, so the first letter plays
                // block_1, the second block_2, and so on.
                this.numWordFly++;
                SoundController.playSpeEffect("block_" + this.numWordFly);
            }
        }

    }
    /// <summary>
    /// Sends chosen letter num back with beginFly and removes it from the row; this is allowed only
    /// on the player's turn.
    /// </summary>
    public void choosenBoxClick(int num)
    {
        if (!this.secondPlayerTurn)
        {
            this.num_word_valid = 0;
            bool allSlow = (this.player.scared || this.player.slowDown) ? true : false;
            // The guard keeps RemoveAt from running on an empty row.
            if (this.list_box_choose.Count > 0)
            {
                this.list_box_choose[num].GetComponent<boxControll>().beginFly(allSlow);
                this.list_box_choose.RemoveAt(num);
            }
            // Removal shifts later letters down by one, so every listener is rebuilt with its new
            // position. Example: removing position 1 of 4 makes the old position 2 answer to 1.
            for (int i = 0; i < this.list_box_choose.Count; i++)
            {
                // A copy of i is captured so each listener keeps its own index rather than the
                // loop's final value.
                int indexI = i;
                this.list_box_choose[i].GetComponent<Button>().onClick.RemoveAllListeners();
                this.list_box_choose[i].GetComponent<Button>().onClick.AddListener(() => choosenBoxClick(indexI));
            }
            // Re-centres the shortened row.
            this.sortListChoose();
            this.showHightLightBox(false);
        }
    }
    /// <summary>
    /// Fills the whole grid with a fresh random letter set built from real words (four 3-letter,
    /// two 4-letter and one 5-letter), so at least those words can be spelled.
    /// </summary>
    public void addCharValueToBoxes()
    {
        List<char> chars = new List<char>();
        chars.AddRange(this.getWordByLenght(4, 3));
        chars.AddRange(this.getWordByLenght(2, 4));
        chars.AddRange(this.getWordByLenght(1, 5));
        int num = 0;
        // Each pass moves one random remaining letter into the next box in order, which shuffles
        // the word letters across boxes 0 to 24. If getWordByLenght returns fewer letters, the
        // boxes at the end keep their previous letters.
        while (chars.Count > 0)
        {
            int rand = Random.Range(0, chars.Count);
            this.list_box[num].GetComponent<boxControll>().changeValue(chars[rand].ToString());
            chars.RemoveAt(rand);
            num++;
        }
    }
    /// <summary>
    /// Creates the chosen-row copy of a grid letter, including any item carried by the grid box,
    /// and points it back at grid box boxIndex for its return trip.
    /// </summary>
    public void createBoxChoose(string val, int boxIndex, typeItem type_item = typeItem.none, float itemvalue = 0, Sprite itemSp = null)
    {
        GameObject box = Instantiate(this.boxPref, Vector3.zero, Quaternion.identity, this.choosen_par.transform);
        box.transform.localPosition = Vector3.zero;
        box.GetComponent<boxControll>().isChoosen = true;
        box.GetComponent<boxControll>().changeValue(val);
        if (type_item != typeItem.none)
        {
            box.GetComponent<boxControll>().changeTypeItem(type_item, itemSp, itemvalue);
        }
        box.GetComponent<boxControll>().tar_pos = this.list_box[boxIndex].transform;
        // The listener index is the list position this box will take, which is the count before
        // Add.
        int num = this.list_box_choose.Count;
        box.GetComponent<Button>().onClick.AddListener(() => choosenBoxClick(num));
        box.name = val;
        this.list_box_choose.Add(box);
        // Every append re-centres the row.
        this.sortListChoose();
    }

    /// <summary>
    /// Centres the chosen row horizontally with 124 units between boxes, adding a 62-unit offset
    /// when the count is even. Three boxes go to -124, 0 and 124; four go to -186, -62, 62 and 186.
    /// </summary>
    public void sortListChoose()
    {
        int half = this.list_box_choose.Count / 2;
        int evenCount = (this.list_box_choose.Count % 2 == 0) ? 1 : 0;
        bool allSlow = (this.player.scared || this.player.slowDown) ? true : false;
        for (int i = 0; i < this.list_box_choose.Count; i++)
        {
            if (i != half)
            {
                this.list_box_choose[i].GetComponent<boxControll>().posMove = new Vector3(62 * evenCount + 124 * (i - half), 0, 0);
            }
            else
            {
                // When i equals half, the general formula gives the same 62 * evenCount result.
                this.list_box_choose[i].GetComponent<boxControll>().posMove = new Vector3(62 * evenCount, 0, 0);
            }
            this.list_box_choose[i].GetComponent<boxControll>().beginMoving(allSlow);
        }
    }
    /// <summary>
    /// Binds each grid box to boxClick with its grid index; existing listeners are removed first so
    /// repeated calls do not stack handlers.
    /// </summary>
    public void addEventToBox()
    {
        for (int i = 0; i < this.list_box.Count; i++)
        {
            // A copy of the loop variable is captured so each closure keeps its own index.
            int indexI = i;
            this.list_box[i].GetComponent<Button>().onClick.RemoveAllListeners();
            this.list_box[i].GetComponent<Button>().onClick.AddListener(() => boxClick(indexI));
        }
    }
    /// <summary>
    /// Checks the chosen row as a word once it has at least 3 letters and every box in both the row
    /// and the grid has stopped moving or flying. On success it records the length and shows the
    /// highlight; on a player's miss it plays the wrong-word sound.
    /// </summary>
    public void checkWordChooseValid()
    {
        if(this.list_box_choose.Count < 3)
        {
            return;
        }
        // Letters still in motion are not checked; the check is skipped until a later call finds
        // everything at rest.
        int countMovingBox = (this.list_box_choose.Where(s => s.GetComponent<boxControll>().moving == true || s.GetComponent<boxControll>().flying == true)).ToList().Count;
        if(countMovingBox > 0)
        {
            return;
        }
        countMovingBox = (this.list_box.Where(s => s.GetComponent<boxControll>().moving == true || s.GetComponent<boxControll>().flying == true)).ToList().Count;
        if (countMovingBox > 0)
        {
            return;
        }
        // The word is built by joining each box's this_char in row order.
        string word = string.Empty;
        for (int i = 0; i < this.list_box_choose.Count; i++)
        {
            word += this.list_box_choose[i].GetComponent<boxControll>().this_char;
        }
        // On the robot's turn any row is accepted without a dictionary lookup.
        if(this.secondPlayerTurn)
        {
            this.num_word_valid = this.list_box_choose.Count;
            this.showHightLightBox(true);
        }
        else
        {
            if (begining.getIntance().checkWordExits(word))
            {
                this.num_word_valid = this.list_box_choose.Count;
                // numWordFly continues from the word length, so the next pick sound follows on.
                this.numWordFly = this.num_word_valid;
                this.showHightLightBox(true);
            }
            else
            {
                SoundController.playSpeEffect("wrongWord");
                this.num_word_valid = 0;
            }
        }
    }
    /// <summary>
    /// With true, places one active highlight over each chosen box, creating pool objects as needed
    /// and hiding any extras. With false, hides all of them. In both cases every chosen box's
    /// background is reset to index 0.
    /// </summary>
    public void showHightLightBox(bool val)
    {
        if (val)
        {
            // Example: 5 chosen letters with 3 pooled highlights creates 2 more; later with 4
            // letters the fifth is only deactivated.
            if (this.list_box_choose.Count > this.list_hight_light_bg.Count)
            {
                int numSub = this.list_box_choose.Count - this.list_hight_light_bg.Count;
                for (int i = 0; i < numSub; i++)
                {
                    GameObject hightItem = Instantiate(this.hightLightboxPref, Vector3.zero, Quaternion.identity, this.hight_light_par);
                    this.list_hight_light_bg.Add(hightItem);
                }
            }
            for (int i = 0; i < this.list_hight_light_bg.Count; i++)
            {
                if (i < this.list_box_choose.Count)
                {
                    this.list_hight_light_bg[i].SetActive(true);
                    this.list_hight_light_bg[i].transform.position = this.list_box_choose[i].transform.position;
                }
                else
                {
                    this.list_hight_light_bg[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < list_hight_light_bg.Count; i++)
            {
                this.list_hight_light_bg[i].SetActive(false);
            }
        }
        // The reset to background 0 also stops the flash pattern from leaving a box on frame 1 or
        // 2.
        for (int i = 0; i < this.list_box_choose.Count; i++)
        {
            this.list_box_choose[i].GetComponent<boxControll>().changeBgSprite(0);
        }
    }
    /// <summary>
    /// Sets every chosen box's background to boxBgSprites[indexSpBg], through the Sprite overload
    /// rather than the index overload.
    /// </summary>
    public void changeBgBox(int indexSpBg)
    {
        foreach (GameObject box in this.list_box_choose)
        {
            box.GetComponent<boxControll>().changeBgSprite(this.boxBgSprites[indexSpBg]);
        }
    }
    /// <summary>
    /// Destroys every chosen-letter object, then empties the list so no destroyed references
    /// remain.
    /// </summary>
    public void clearChoosenWords()
    {
        for (int i = 0; i < this.list_box_choose.Count; i++)
        {
            Destroy(this.list_box_choose[i]);
        }
        this.list_box_choose.Clear();
    }
    /// <summary>
    /// Moves any item on a chosen letter into the inventory as one unit, then clears it from the
    /// box so it cannot be collected twice.
    /// </summary>
    public void checkItems(bool isPlayer)
    {
        for (int i = 0; i < this.list_box_choose.Count; i++)
        {
            if(this.list_box_choose[i].GetComponent<boxControll>().type_item != typeItem.none)
            {
                this.addItemToInvent(this.list_box_choose[i].GetComponent<boxControll>().type_item, this.list_box_choose[i].GetComponent<boxControll>().itemValue, 1, this.list_box_choose[i].GetComponent<boxControll>().itemDrink);
                this.list_box_choose[i].GetComponent<boxControll>().clearTypeItem();
            }
        }
    }
    /// <summary>
    /// Applies the item in quick slot itemIdex. Buffs and cures go to the player and harmful
    /// effects go to the robot. Then one unit is taken off both the slot and the inventory row it
    /// mirrors, and the slot is cleared when it reaches 0.
    /// </summary>
    public void usingItem(int itemIdex)
    {
        if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().isDrink)
        {
            SoundController.playSpeEffect("drinkItem");
        }
        else
        {
            SoundController.playSpeEffect("useItem");
        }
        
        // Float values are passed straight through; stun, turn, blood-over-time, slow-down,
        // avoiding and resistance values are cast to int first.
        if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseBlood)
        {
            this.player.addBlood(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseDamage)
        {
            this.player.addDamage(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value, 1, this.list_items_buttons[itemIdex].GetComponent<itemControll>().isDrink);
            
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseDefend)
        {
            this.player.addDefendPlus(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value, 1);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseLucky)
        {
            this.player.getLucky(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.poison)
        {
            this.player.usingPoison(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.bleed)
        {
            this.player.usingBleeding(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.berserk)
        {
            this.player.getBerserk();
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.resistanceEffects)
        {
            this.player.addEffectResist((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.dull)
        {
            // From dull through headAche, the effect targets the robot rather than the player.
            this.robot.getdull();
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.stun)
        {
            this.robot.getStun((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.drunk)
        {
            this.robot.getDrunk(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.scared)
        {
            this.robot.getScare(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.headAche)
        {
            this.robot.getHeadAche(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreaseHeadAche)
        {
            this.player.decreaseHeadAche(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreaseDrunk)
        {
            this.player.decreaseDrunk(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreaseScare)
        {
            this.player.decreaseScare(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreasePoison)
        {
            this.player.decreasePoison(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreaseBleed)
        {
            this.player.decreaseBleed(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseTurn)
        {
            this.player.getTurn((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseTurnRate)
        {
            this.player.getTurnRateLucky(this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.decreaseStun)
        {
            this.player.decreaseStun((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.increaseBloodByTime)
        {
            this.player.getIncreaseBloodByTime((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.slowDown)
        {
            this.robot.getSlowdown((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        else if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().this_type == typeItem.avoiding)
        {
            this.player.getAvoiding((int)this.list_items_buttons[itemIdex].GetComponent<itemControll>().value);
        }
        // The inventory row is found through the slot's indexButControll and updated through
        // addNumExist(-1), while the slot's own copy of the count is lowered directly.
        this.list_items[this.list_items_buttons[itemIdex].GetComponent<itemControll>().indexButControll].GetComponent<itemControll>().addNumExist(-1);
        this.list_items_buttons[itemIdex].GetComponent<itemControll>().numExist--;
        // An empty slot releases its row link, so every other slot pointing at a later row moves
        // down one index to follow the row positions. The slot itself is then marked empty: icon
        // hidden, count text blank, type none and link -1.
        if (this.list_items_buttons[itemIdex].GetComponent<itemControll>().numExist == 0)
        {
            for (int i = 0; i < this.list_items_buttons.Count; i++)
            {
                if (this.list_items_buttons[i].GetComponent<itemControll>().indexButControll > this.list_items_buttons[itemIdex].GetComponent<itemControll>().indexButControll)
                {
                    this.list_items_buttons[i].GetComponent<itemControll>().indexButControll--;
                }
            }
            this.list_items_buttons[itemIdex].transform.FindChild("icon").GetComponent<Image>().gameObject.SetActive(false);
            this.list_items_buttons[itemIdex].transform.FindChild("txtNum").GetComponent<Text>().text = string.Empty;
            list_items_buttons[itemIdex].GetComponent<itemControll>().value = 0;
            list_items_buttons[itemIdex].GetComponent<itemControll>().this_type = typeItem.none;
            list_items_buttons[itemIdex].GetComponent<itemControll>().indexButControll = -1;
        }else
        {
            this.list_items_buttons[itemIdex].transform.FindChild("txtNum").GetComponent<Text>().text = this.list_items_buttons[itemIdex].GetComponent<itemControll>().numExist.ToString();
        }
    }
    /// <summary>
    /// The robot's version of usingItem: it reads the catalogue entry all_item[itemIdex] directly
    /// with no inventory or count. It applies buffs and cures to the robot, and slowDown, dull,
    /// stun, drunk, scared and headAche to the player.
    /// </summary>
    public void robotUsingItem(int itemIdex)
    {
        if (all_item[itemIdex].this_type == typeItem.increaseBlood)
        {
            this.robot.addBlood(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.increaseDamage)
        {
            this.robot.addDamage(all_item[itemIdex].iValue, 1, false);

        }
        else if (all_item[itemIdex].this_type == typeItem.increaseDefend)
        {
            this.robot.addDefendPlus(all_item[itemIdex].iValue, 1);
        }
        else if (all_item[itemIdex].this_type == typeItem.increaseLucky)
        {
            this.robot.getLucky(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.poison)
        {
            this.robot.usingPoison(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.bleed)
        {
            this.robot.usingBleeding(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.berserk)
        {
            this.robot.getBerserk();
        }
        else if (all_item[itemIdex].this_type == typeItem.resistanceEffects)
        {
            this.robot.addEffectResist((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreaseHeadAche)
        {
            this.robot.decreaseHeadAche(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreaseDrunk)
        {
            this.robot.decreaseDrunk(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreaseScare)
        {
            this.robot.decreaseScare(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreasePoison)
        {
            this.robot.decreasePoison(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreaseBleed)
        {
            this.robot.decreaseBleed(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.increaseTurn)
        {
            this.robot.getTurn((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.increaseTurnRate)
        {
            this.robot.getTurnRateLucky(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.decreaseStun)
        {
            this.robot.decreaseStun((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.increaseBloodByTime)
        {
            this.robot.getIncreaseBloodByTime((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.slowDown)
        {
            this.player.getSlowdown((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.dull)
        {
            this.player.getdull();
        }
        else if (all_item[itemIdex].this_type == typeItem.stun)
        {
            this.player.getStun((int)all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.drunk)
        {
            this.player.getDrunk(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.scared)
        {
            this.player.getScare(all_item[itemIdex].iValue);
        }
        else if (all_item[itemIdex].this_type == typeItem.headAche)
        {
            this.player.getHeadAche(all_item[itemIdex].iValue);
        }
    }
    public void showWordBoard(bool val)
    {
        this.words_board.gameObject.SetActive(val);
    }
    /// <summary>
    /// Starts the player's attack using the submitted word length: longer words scale damage up and
    /// unlock stronger attack types. The camera then follows the player's canvas.
    /// </summary>
    public void firstCharacterAttack()
    {
        this.player.checkTurnEffect();
        this.numWordFly = 0;
        int type = 0;
        characterControll.typeAttack type_this_turn;
        // Damage percent is 100 - (5 - length) * 10: 3 letters give 80, 5 give 100 and 7 give 120.
        float percentDam = 100 - (5 - this.num_word_valid) * 10; 
        // With limits {4, 5, 7}: 3 or 4 letters use attack_type_1, 5 uses attack_type_2, and 6 or
        // more use attack_type_3.
        if (this.num_word_valid <= w_require_by_level[0])
        {
            type = 1;
            type_this_turn = this.player.attack_type_1;
        }
        else if (this.num_word_valid <= w_require_by_level[1])
        {
            type = 2;
            type_this_turn = this.player.attack_type_2;
        }
        else
        {
            type = 3;
            type_this_turn = this.player.attack_type_3;
        }
        // Camera mode 1 is used for the player's attack and mode 2 for the robot's in
        // secondPlayerAttacking.
        this.showFollowCam(true, 1, this.player.transform.FindChild("Canvas"));
        this.player.Attack(percentDam, type, type_this_turn);
    }
    /// <summary>
    /// Starts the robot's turn after times seconds; the part before the first wait runs at once.
    /// </summary>
    public void secondPlayerAttack(float times)
    {
        StartCoroutine(this.secondPlayerAttacking(times));
    }
    IEnumerator secondPlayerAttacking(float times)
    {
        // Runs at once: the turn switches to the robot and the player's timer and input are
        // stopped before any wait.
        this.robot.checkTurnEffect();
        this.secondPlayerTurn = true;
        this.timeWaitPlayer = 0;
        this.cannotClick = true;
        yield return new WaitForSeconds(times);
        
        // After the delay, the player's leftover letters, moving boxes and hidden boxes are reset
        // and the board is hidden.
        this.showHightLightBox(false);
        this.clearChoosenWords();
        this.clearHiddenBox();
        this.clearMovintBox();
        this.showWordBoard(false);
        yield return new WaitForSeconds(1f);
        // If the player's this_turn flag is set after the second wait, the robot's turn is dropped
        // and control goes straight back to the player.
        if (this.player.this_turn)
        {
            this.secondPlayerTurn = false;
            this.timeWaitPlayer = 0;
            this.cannotClick = false;
            yield break;
        }
        int type = 0;
        // The robot's word length is random from 3 to 6, because the upper bound of the int
        // overload is exclusive.
        this.num_word_valid = Random.Range(3, 7);
        // Drunk robots lose 2 letters, so a roll of 3 or 4 falls below 3 and the turn passes
        // without an attack.
        if (this.robot.drunk)
        {
            this.num_word_valid = this.num_word_valid - 2;
        }
        
        if (this.num_word_valid < 3)
        {
            this.changeTurn(false);
            yield break;
        }
        // Same damage formula as the player: 3 letters give 80 and 6 give 110.
        float percentDam = 100 - (5 - this.num_word_valid) * 10;
        characterControll.typeAttack type_this_turn;
        
            // The robot's type limits differ from the player's: 3 letters give type 1, 4 to 5 give
            // type 2, and 6 gives type 3.
            if (this.num_word_valid == 3)
            {
                type = 1;
                type_this_turn = this.robot.attack_type_1;
            }
            else if (this.num_word_valid <= 5)
            {
                type = 2;
                type_this_turn = this.robot.attack_type_2;
            }
            else
            {
                type = 3;
                type_this_turn = this.robot.attack_type_3;
            }
            // On a successful luck check the robot also uses one random catalogue item before
            // attacking.
            if (this.robot.checkLuckyToGetItem())
            {
                int rand = Random.Range(0, this.all_item.Count);
                this.robotUsingItem(rand);
            }
            this.showFollowCam(true, 2, this.robot.transform.FindChild("Canvas"));
            this.robot.Attack(percentDam, type, type_this_turn);
            // The length is cleared so Update does not treat the robot's word as a player word to
            // flash.
            this.num_word_valid = 0;
    }
    /// <summary>
    /// Blanks the letter of every hidden grid box; the caller then refills them with
    /// createCharForHiddenBox.
    /// </summary>
    public void clearValueHiddenBox()
    {
        List<GameObject> list_hiden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == true).ToList();
        if (list_hiden.Count > 0)
        {
            foreach (GameObject s in list_hiden)
            {
                s.GetComponent<boxControll>().changeValue(string.Empty);
            }
        }
    }
    /// <summary>
    /// Snaps every grid box that is still moving or flying back with resetPos, so no animation
    /// carries into the next turn.
    /// </summary>
    public void clearMovintBox()
    {
        List<GameObject> list_move = this.list_box.Where(s => s.GetComponent<boxControll>().moving == true || s.GetComponent<boxControll>().flying == true).ToList();
        if (list_move.Count > 0)
        {
            foreach (GameObject s in list_move)
            {
                s.GetComponent<boxControll>().resetPos();
            }
        }
    }
    /// <summary>
    /// Makes every hidden grid box visible again with its current letter; used when the robot's
    /// turn starts.
    /// </summary>
    public void clearHiddenBox()
    {
        List<GameObject> list_hiden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == true).ToList();
        if (list_hiden.Count > 0)
        {
            foreach (GameObject s in list_hiden)
            {
                s.GetComponent<boxControll>().showThis(true);
            }
        }
    }
    public int checkValidWordsInBoard()
    {
        int count = 0;
        string word = string.Empty;
        List<GameObject> list_hidden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == true).ToList();
        List<GameObject> list_non_hidden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == false).ToList();
        for (int i = 0; i < list_non_hidden.Count; i++)
        {
            string char1 = list_non_hidden[i].GetComponent<boxControll>().this_char;
            List<GameObject> list_1 = list_non_hidden.Where(s => s != list_non_hidden[i]).ToList();
            for (int j = 0; j < list_1.Count; j++)
            {
                string char2 = list_1[j].GetComponent<boxControll>().this_char;
                List<GameObject> list_2 = list_1.Where(s => s != list_1[j]).ToList();
                for (int k = 0; k < list_2.Count; k++)
                {
                    string char3 = list_2[k].GetComponent<boxControll>().this_char;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Greedily counts disjoint words on the visible board. It picks letters one position at a time
    /// (up to 7), tests each candidate set with checkValidWords, and when one matches it removes
    /// those positions and restarts the search from scratch. wLenght 0 accepts any length from 3 to
    /// 7; a non-zero value tests only that length and turns on the limited check.
    /// </summary>
    public int checkValidWordsInBoard2(int wLenght = 0)
    {
        int count = 0;
        bool limit = (wLenght == 0) ? false : true;
        List<GameObject> list_non_hidden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == false).ToList();
        List<int> list_index = new List<int>();
        for (int i = 0; i < list_non_hidden.Count; i++)
        {
            list_index.Add(i);
        }
        // Target of the goto: each restart rebuilds the per-depth "already tried" lists against
        // the shrunken list_index.
        check_step_1:
        List<string> list_check_ready = new List<string>();
        for (int i = 0; i < list_index.Count; i++)
        {
            string char1 = list_non_hidden[list_index[i]].GetComponent<boxControll>().this_char;
            // At each depth a letter already tried is skipped, so boards with repeated letters are
            // not searched again for the same letter.
            if (list_check_ready.Contains(char1))
            {
                continue;
            }
            list_check_ready.Add(char1);
            List<string> list_check_ready_2 = new List<string>();
            for (int j = 0; j < list_index.Count; j++)
            {
                string char2 = list_non_hidden[list_index[j]].GetComponent<boxControll>().this_char;
                if (list_check_ready_2.Contains(char2))
                {
                    continue;
                }
                list_check_ready_2.Add(char2);
                // Positions, not letters, must differ: j, k and deeper indexes are compared with
                // the earlier loop indexes.
                if (j != i)
                {
                    List<string> list_check_ready_3 = new List<string>();
                    for (int k = 0; k < list_index.Count; k++)
                    {
                        string char3 = list_non_hidden[list_index[k]].GetComponent<boxControll>().this_char;
                        if (list_check_ready_3.Contains(char3))
                        {
                            continue;
                        }
                        list_check_ready_3.Add(char3);
                        if (j != k && k != i)
                        {
                            if (wLenght == 3 || wLenght == 0)
                            {
                                List<string> words = new List<string>();
                                words.Add(char1);
                                words.Add(char2);
                                words.Add(char3);
                                if (checkValidWords(words, limit))
                                {
                                    count++;
                                    int index_1 = list_index[i];
                                    int index_2 = list_index[j];
                                    int index_3 = list_index[k];
                                    // The board indexes are read before any removal, and Remove
                                    // works by value, so removing the first one does not shift the
                                    // ones still to be removed.
                                    list_index.Remove(index_1);
                                    list_index.Remove(index_2);
                                    list_index.Remove(index_3);
                                    goto check_step_1;
                                }
                            }
                            // With a fixed length of 3 there is no deeper search; the loop moves
                            // on to the next third letter.
                            if (wLenght == 3)
                            {
                                continue;
                            }
                            List<string> list_check_ready_4 = new List<string>();
                            for (int l = 0; l < list_index.Count; l++)
                            {
                                string char4 = list_non_hidden[list_index[l]].GetComponent<boxControll>().this_char;
                                if (list_check_ready_4.Contains(char4))
                                {
                                    continue;
                                }
                                list_check_ready_4.Add(char4);
                                if (l != k && l != i && l != j)
                                {
                                    if (wLenght == 4 || wLenght == 0)
                                    {
                                        List<string> words = new List<string>();
                                        words.Add(char1);
                                        words.Add(char2);
                                        words.Add(char3);
                                        words.Add(char4);
                                        if (checkValidWords(words, limit))
                                        {
                                            count++;
                                            int index_1 = list_index[i];
                                            int index_2 = list_index[j];
                                            int index_3 = list_index[k];
                                            int index_4 = list_index[l];
                                            list_index.Remove(index_1);
                                            list_index.Remove(index_2);
                                            list_index.Remove(index_3);
                                            list_index.Remove(index_4);
                                            goto check_step_1;
                                        }
                                    }
                                    if(wLenght == 4)
                                    {
                                        continue;
                                    }
                                    List<string> list_check_ready_5 = new List<string>();
                                    for (int m = 0; m < list_index.Count; m++)
                                    {
                                        string char5 = list_non_hidden[list_index[m]].GetComponent<boxControll>().this_char;
                                        if(list_check_ready_5.Contains(char5))
                                        {
                                            continue;
                                        }
                                        list_check_ready_5.Add(char5);
                                        if (m != l && m != k && m != i && m != j)
                                        {
                                            if (wLenght == 5 || wLenght == 0)
                                            {
                                                List<string> words = new List<string>();
                                                words.Add(char1);
                                                words.Add(char2);
                                                words.Add(char3);
                                                words.Add(char4);
                                                words.Add(char5);
                                                if (checkValidWords(words, limit))
                                                {
                                                    count++;
                                                    int index_1 = list_index[i];
                                                    int index_2 = list_index[j];
                                                    int index_3 = list_index[k];
                                                    int index_4 = list_index[l];
                                                    int index_5 = list_index[m];
                                                    list_index.Remove(index_1);
                                                    list_index.Remove(index_2);
                                                    list_index.Remove(index_3);
                                                    list_index.Remove(index_4);
                                                    list_index.Remove(index_5);
                                                    goto check_step_1;
                                                }
                                            }
                                            if(wLenght == 5)
                                            {
                                                continue;
                                            }
                                            List<string> list_check_ready_6 = new List<string>();
                                            for (int n = 0; n < list_index.Count; n++)
                                            {
                                                string char6 = list_non_hidden[list_index[n]].GetComponent<boxControll>().this_char;
                                                if(list_check_ready_6.Contains(char6))
                                                {
                                                    continue;
                                                }
                                                list_check_ready_6.Add(char6);
                                                if (n != m && n != l && n != k && n != i && n != j)
                                                {
                                                    if (wLenght == 6 || wLenght == 0 )
                                                    {
                                                        List<string> words = new List<string>();
                                                        words.Add(char1);
                                                        words.Add(char2);
                                                        words.Add(char3);
                                                        words.Add(char4);
                                                        words.Add(char5);
                                                        words.Add(char6);
                                                        if (checkValidWords(words, limit))
                                                        {
                                                            count++;
                                                            int index_1 = list_index[i];
                                                            int index_2 = list_index[j];
                                                            int index_3 = list_index[k];
                                                            int index_4 = list_index[l];
                                                            int index_5 = list_index[m];
                                                            int index_6 = list_index[n];
                                                            list_index.Remove(index_1);
                                                            list_index.Remove(index_2);
                                                            list_index.Remove(index_3);
                                                            list_index.Remove(index_4);
                                                            list_index.Remove(index_5);
                                                            list_index.Remove(index_6);
                                                            goto check_step_1;
                                                        }
                                                    }
                                                    if(wLenght == 6)
                                                    {
                                                        continue;
                                                    }
                                                    List<string> list_check_ready_7 = new List<string>();
                                                    for (int o = 0; o < list_index.Count; o++)
                                                    {
                                                        string char7 = list_non_hidden[list_index[o]].GetComponent<boxControll>().this_char;
                                                        if (list_check_ready_7.Contains(char7))
                                                        {
                                                            continue;
                                                        }
                                                        list_check_ready_7.Add(char7);
                                                        if (o != n && o != m && o != l && o != k && o != i && o != j)
                                                        {
                                                            List<string> words = new List<string>();
                                                            words.Add(char1);
                                                            words.Add(char2);
                                                            words.Add(char3);
                                                            words.Add(char4);
                                                            words.Add(char5);
                                                            words.Add(char6);
                                                            words.Add(char7);
                                                            if (checkValidWords(words, limit))
                                                            {
                                                                count++;
                                                                int index_1 = list_index[i];
                                                                int index_2 = list_index[j];
                                                                int index_3 = list_index[k];
                                                                int index_4 = list_index[l];
                                                                int index_5 = list_index[m];
                                                                int index_6 = list_index[n];
                                                                int index_7 = list_index[o];
                                                                list_index.Remove(index_1);
                                                                list_index.Remove(index_2);
                                                                list_index.Remove(index_3);
                                                                list_index.Remove(index_4);
                                                                list_index.Remove(index_5);
                                                                list_index.Remove(index_6);
                                                                list_index.Remove(index_7);
                                                                goto check_step_1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Writes the count to the Unity console.
        Debug.Log(count);
        return count;
    }
    /// <summary>
    /// Same search as checkValidWordsInBoard2 but without removing anything: it returns the letters
    /// of the first word found, in spelling order, or null when none is found. autoChooseWords uses
    /// this.
    /// </summary>
    public List<string> getValidWordsInBoard2(int wLenght = 0)
    {
        bool limit = (wLenght == 0) ? false : true;
        List<GameObject> list_non_hidden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == false).ToList();
        List<int> list_index = new List<int>();
        for (int i = 0; i < list_non_hidden.Count; i++)
        {
            list_index.Add(i);
        }
        List<string> list_check_ready = new List<string>();
        for (int i = 0; i < list_index.Count; i++)
        {
            string char1 = list_non_hidden[list_index[i]].GetComponent<boxControll>().this_char;
            if (list_check_ready.Contains(char1))
            {
                continue;
            }
            list_check_ready.Add(char1);
            List<string> list_check_ready_2 = new List<string>();
            for (int j = 0; j < list_index.Count; j++)
            {
                string char2 = list_non_hidden[list_index[j]].GetComponent<boxControll>().this_char;
                if (list_check_ready_2.Contains(char2))
                {
                    continue;
                }
                list_check_ready_2.Add(char2);
                if (j != i)
                {
                    List<string> list_check_ready_3 = new List<string>();
                    for (int k = 0; k < list_index.Count; k++)
                    {
                        string char3 = list_non_hidden[list_index[k]].GetComponent<boxControll>().this_char;
                        if (list_check_ready_3.Contains(char3))
                        {
                            continue;
                        }
                        list_check_ready_3.Add(char3);
                        if (j != k && k != i)
                        {
                            if (wLenght == 3 || wLenght == 0)
                            {
                                List<string> words = new List<string>();
                                words.Add(char1);
                                words.Add(char2);
                                words.Add(char3);
                                List<string> list_return = getValidWords(words, limit);
                                if(list_return != null)
                                {
                                    return list_return;
                                }
                            }
                            if (wLenght == 3)
                            {
                                continue;
                            }
                            List<string> list_check_ready_4 = new List<string>();
                            for (int l = 0; l < list_index.Count; l++)
                            {
                                string char4 = list_non_hidden[list_index[l]].GetComponent<boxControll>().this_char;
                                if (list_check_ready_4.Contains(char4))
                                {
                                    continue;
                                }
                                list_check_ready_4.Add(char4);
                                if (l != k && l != i && l != j)
                                {
                                    if (wLenght == 4 || wLenght == 0)
                                    {
                                        List<string> words = new List<string>();
                                        words.Add(char1);
                                        words.Add(char2);
                                        words.Add(char3);
                                        words.Add(char4);
                                        List<string> list_return = getValidWords(words, limit);
                                        if (list_return != null)
                                        {
                                            return list_return;
                                        }
                                    }
                                    if (wLenght == 4)
                                    {
                                        continue;
                                    }
                                    List<string> list_check_ready_5 = new List<string>();
                                    for (int m = 0; m < list_index.Count; m++)
                                    {
                                        string char5 = list_non_hidden[list_index[m]].GetComponent<boxControll>().this_char;
                                        if (list_check_ready_5.Contains(char5))
                                        {
                                            continue;
                                        }
                                        list_check_ready_5.Add(char5);
                                        if (m != l && m != k && m != i && m != j)
                                        {
                                            if (wLenght == 5 || wLenght == 0)
                                            {
                                                List<string> words = new List<string>();
                                                words.Add(char1);
                                                words.Add(char2);
                                                words.Add(char3);
                                                words.Add(char4);
                                                words.Add(char5);
                                                List<string> list_return = getValidWords(words, limit);
                                                if (list_return != null)
                                                {
                                                    return list_return;
                                                }
                                            }
                                            if (wLenght == 5)
                                            {
                                                continue;
                                            }
                                            List<string> list_check_ready_6 = new List<string>();
                                            for (int n = 0; n < list_index.Count; n++)
                                            {
                                                string char6 = list_non_hidden[list_index[n]].GetComponent<boxControll>().this_char;
                                                if (list_check_ready_6.Contains(char6))
                                                {
                                                    continue;
                                                }
                                                list_check_ready_6.Add(char6);
                                                if (n != m && n != l && n != k && n != i && n != j)
                                                {
                                                    if (wLenght == 6 || wLenght == 0)
                                                    {
                                                        List<string> words = new List<string>();
                                                        words.Add(char1);
                                                        words.Add(char2);
                                                        words.Add(char3);
                                                        words.Add(char4);
                                                        words.Add(char5);
                                                        words.Add(char6);
                                                        List<string> list_return = getValidWords(words, limit);
                                                        if (list_return != null)
                                                        {
                                                            return list_return;
                                                        }
                                                    }
                                                    if (wLenght == 6)
                                                    {
                                                        continue;
                                                    }
                                                    List<string> list_check_ready_7 = new List<string>();
                                                    for (int o = 0; o < list_index.Count; o++)
                                                    {
                                                        string char7 = list_non_hidden[list_index[o]].GetComponent<boxControll>().this_char;
                                                        if (list_check_ready_7.Contains(char7))
                                                        {
                                                            continue;
                                                        }
                                                        list_check_ready_7.Add(char7);
                                                        if (o != n && o != m && o != l && o != k && o != i && o != j)
                                                        {
                                                            List<string> words = new List<string>();
                                                            words.Add(char1);
                                                            words.Add(char2);
                                                            words.Add(char3);
                                                            words.Add(char4);
                                                            words.Add(char5);
                                                            words.Add(char6);
                                                            words.Add(char7);
                                                            List<string> list_return = getValidWords(words, limit);
                                                            if (list_return != null)
                                                            {
                                                                return list_return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True if some ordering of the given letters, or with limited false an ordering of at least 3
    /// of them, is in the dictionary. With limited true it first requires checkWordValid on the
    /// whole set and then tests only orderings that use every letter.
    /// </summary>
    bool checkValidWords(List<string> words, bool limited = false)
    {
        if (limited && !begining.getIntance().checkWordValid(words))
        {
            return false;
        }
        for (int i = 0; i < words.Count; i++)
        {
            string word_1 = words[i];
            for (int j = 0; j < words.Count; j++)
            {
                if (j != i)
                {
                    string word_1_2 = word_1 + words[j];
                    for (int k = 0; k < words.Count; k++)
                    {
                        if (j != k && k != i)
                        {
                            string word_1_3 = word_1_2 + words[k];
                            // Unlimited mode checks each 3-letter prefix; limited mode checks it
                            // only when exactly 3 letters were given. Example for c, a, t: "cat",
                            // "cta", "act" and so on are tried until one exists.
                            if (!limited || (limited && words.Count == 3))
                            {
                                if (begining.getIntance().checkWordExits(word_1_3))
                                {
                                    return true;
                                }
                            }
                            // In limited mode with 3 letters nothing deeper exists, so the next
                            // third letter is tried.
                            if (limited && words.Count == 3)
                            {
                                continue;
                            }
                            // Deeper levels only start when enough letters remain; the same
                            // test-then-descend pattern repeats for 4, 5, 6 and 7 letters.
                            if (words.Count > 3)
                            {

                                for (int l = 0; l < words.Count; l++)
                                {
                                    if (l != i && l != j && l != k)
                                    {
                                        string word_1_4 = word_1_3 + words[l];
                                        if (!limited || (limited && words.Count == 4))
                                        {
                                            if (begining.getIntance().checkWordExits(word_1_4))
                                            {
                                                Debug.Log(word_1_4);
                                                return true;
                                            }
                                        }
                                        if (limited && words.Count == 4)
                                        {
                                            continue;
                                        }
                                        if (words.Count > 4)
                                        {
                                            for (int m = 0; m < words.Count; m++)
                                            {
                                                if (m != i && m != j && m != k && m != l)
                                                {
                                                    string word_1_5 = word_1_4 + words[m];
                                                    if (!limited || (limited && words.Count == 5))
                                                    {
                                                        if (begining.getIntance().checkWordExits(word_1_5))
                                                        {
                                                            Debug.Log(word_1_5);
                                                            return true;
                                                        }
                                                    }
                                                    if (limited && words.Count == 5)
                                                    {
                                                        continue;
                                                    }
                                                    if (words.Count > 5)
                                                    {
                                                        for (int n = 0; n < words.Count; n++)
                                                        {
                                                            if (n != i && n != j && n != k && n != l && n != m)
                                                            {
                                                                string word_1_6 = word_1_5 + words[n];
                                                                if (!limited || (limited && words.Count == 6))
                                                                {
                                                                    if (begining.getIntance().checkWordExits(word_1_6))
                                                                    {
                                                                        Debug.Log(word_1_6);
                                                                        return true;
                                                                    }
                                                                }
                                                                if (limited && words.Count == 6)
                                                                {
                                                                    continue;
                                                                }
                                                                if (words.Count > 6)
                                                                {
                                                                    for (int o = 0; o < words.Count; o++)
                                                                    {
                                                                        if (o != i && o != j && o != k && o != l && o != m && o != n)
                                                                        {
                                                                            string word_1_7 = word_1_6 + words[o];
                                                                            // The last level tests 7-letter orderings; extra
                                                                            // letters beyond 7 are never used.
                                                                            if (!limited || (limited && words.Count >= 7))
                                                                            {
                                                                                if (begining.getIntance().checkWordExits(word_1_7))
                                                                                {
                                                                                    Debug.Log(word_1_7);
                                                                                    return true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
            }
        }
        return false;
    }
    /// <summary>
    /// Same search as checkValidWords, but it returns the letters of the first dictionary match in
    /// the order that spells it, or null when there is no match or the limited precheck fails.
    /// </summary>
    List<string> getValidWords(List<string> words, bool limited = false)
    {
        if (limited && !begining.getIntance().checkWordValid(words))
        {
            return null;
        }
        for (int i = 0; i < words.Count; i++)
        {
            string word_1 = words[i];
            for (int j = 0; j < words.Count; j++)
            {
                if (j != i)
                {
                    string word_1_2 = word_1 + words[j];
                    for (int k = 0; k < words.Count; k++)
                    {
                        if (j != k && k != i)
                        {
                            string word_1_3 = word_1_2 + words[k];
                            if (!limited || (limited && words.Count == 3))
                            {
                                if (begining.getIntance().checkWordExits(word_1_3))
                                {
                                    // The returned order follows the loop indexes i, j, k and so
                                    // on, which is the spelling order of the matched word.
                                    List<string> returnl = new List<string>();
                                    returnl.Add(words[i]);
                                    returnl.Add(words[j]);
                                    returnl.Add(words[k]);
                                    return returnl;
                                }
                            }
                            if (limited && words.Count == 3)
                            {
                                continue;
                            }
                            if (words.Count > 3)
                            {

                                for (int l = 0; l < words.Count; l++)
                                {
                                    if (l != i && l != j && l != k)
                                    {
                                        string word_1_4 = word_1_3 + words[l];
                                        if (!limited || (limited && words.Count == 4))
                                        {
                                            if (begining.getIntance().checkWordExits(word_1_4))
                                            {
                                                Debug.Log(word_1_4);
                                                List<string> returnl = new List<string>();
                                                returnl.Add(words[i]);
                                                returnl.Add(words[j]);
                                                returnl.Add(words[k]);
                                                returnl.Add(words[l]);
                                                return returnl;
                                            }
                                        }
                                        if (limited && words.Count == 4)
                                        {
                                            continue;
                                        }
                                        if (words.Count > 4)
                                        {
                                            for (int m = 0; m < words.Count; m++)
                                            {
                                                if (m != i && m != j && m != k && m != l)
                                                {
                                                    string word_1_5 = word_1_4 + words[m];
                                                    if (!limited || (limited && words.Count == 5))
                                                    {
                                                        if (begining.getIntance().checkWordExits(word_1_5))
                                                        {
                                                            Debug.Log(word_1_5);
                                                            List<string> returnl = new List<string>();
                                                            returnl.Add(words[i]);
                                                            returnl.Add(words[j]);
                                                            returnl.Add(words[k]);
                                                            returnl.Add(words[l]);
                                                            returnl.Add(words[m]);
                                                            return returnl;
                                                        }
                                                    }
                                                    if (limited && words.Count == 5)
                                                    {
                                                        continue;
                                                    }
                                                    if (words.Count > 5)
                                                    {
                                                        for (int n = 0; n < words.Count; n++)
                                                        {
                                                            if (n != i && n != j && n != k && n != l && n != m)
                                                            {
                                                                string word_1_6 = word_1_5 + words[n];
                                                                if (!limited || (limited && words.Count == 6))
                                                                {
                                                                    if (begining.getIntance().checkWordExits(word_1_6))
                                                                    {
                                                                        Debug.Log(word_1_6);
                                                                        List<string> returnl = new List<string>();
                                                                        returnl.Add(words[i]);
                                                                        returnl.Add(words[j]);
                                                                        returnl.Add(words[k]);
                                                                        returnl.Add(words[l]);
                                                                        returnl.Add(words[m]);
                                                                        returnl.Add(words[n]);
                                                                        return returnl;
                                                                    }
                                                                }
                                                                if (limited && words.Count == 6)
                                                                {
                                                                    continue;
                                                                }
                                                                if (words.Count > 6)
                                                                {
                                                                    for (int o = 0; o < words.Count; o++)
                                                                    {
                                                                        if (o != i && o != j && o != k && o != l && o != m && o != n)
                                                                        {
                                                                            string word_1_7 = word_1_6 + words[o];
                                                                            if (!limited || (limited && words.Count >= 7))
                                                                            {
                                                                                if (begining.getIntance().checkWordExits(word_1_7))
                                                                                {
                                                                                    Debug.Log(word_1_7);
                                                                                    List<string> returnl = new List<string>();
                                                                                    returnl.Add(words[i]);
                                                                                    returnl.Add(words[j]);
                                                                                    returnl.Add(words[k]);
                                                                                    returnl.Add(words[l]);
                                                                                    returnl.Add(words[m]);
                                                                                    returnl.Add(words[n]);
                                                                                    returnl.Add(words[o]);
                                                                                    return returnl;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns both joins of two strings: "ab" and "cd" give ["abcd", "cdab"].
    /// </summary>
    public List<string> catch2string(string s1, string s2)
    {
        List<string> ls = new List<string>();
        ls.Add(s1 + s2);
        ls.Add(s2 + s1);
        return ls;
    }
    /// <summary>
    /// Refills every hidden grid box with letters from random 3-letter words, enough words to cover
    /// them and then trimmed to an exact fit, shuffles them in, and makes each box visible. The
    /// accepted-word length is cleared first.
    /// </summary>
    public void createCharForHiddenBox()
    {
        this.num_word_valid = 0;
        List<GameObject> list_hiden = this.list_box.Where(s => s.GetComponent<boxControll>().hidden == true).ToList();
        // Words needed is the hidden count divided by 3, rounded up: 7 hidden boxes need 3 words
        // (9 letters) and 6 need 2.
        int numWords = (list_hiden.Count % 3 ==0) ? list_hiden.Count / 3 : list_hiden.Count / 3+1;
        List<char> chars = new List<char>();
        chars.AddRange(this.getWordByLenght(numWords, 3));
        // The surplus is cut from the end of the list, so with 7 boxes the last 2 letters of the
        // third word are dropped before the shuffle.
        int sub = chars.Count - list_hiden.Count;
        chars.RemoveRange(chars.Count - sub, sub);
        int indexHidden = 0;
        while (chars.Count > 0)
        {
            // Each pass picks a random remaining letter for the next hidden box in grid order,
            // then reveals that box.
            int rand = Random.Range(0, chars.Count);
            list_hiden[indexHidden].GetComponent<boxControll>().changeValue(chars[rand].ToString());
            list_hiden[indexHidden].GetComponent<boxControll>().showThis(true);
            chars.RemoveAt(rand);
            indexHidden++;
        }
    }
    /// <summary>
    /// After a submitted word, if the player's luck check succeeds, one random grid box gets a
    /// random catalogue item. Only an empty box is filled, so hitting a box that already has an
    /// item gives nothing that turn.
    /// </summary>
    private void createItemForBox()
    {
        if (this.player.checkLuckyToGetItem())
        {
            int index = UnityEngine.Random.Range(0, this.list_box.Count);
            if (this.list_box[index].GetComponent<boxControll>().type_item == typeItem.none)
            {
                int iBox = UnityEngine.Random.Range(0, all_item.Count);

                this.changeBoxItemType(index, all_item[iBox].this_type, all_item[iBox].iSprite, all_item[iBox].iValue);
            }
        }
    }
    /// <summary>
    /// Returns the letters of numNeed randomly picked dictionary words of length wLenght (3 to 7),
    /// joined in order. Words can repeat, and any other length returns an empty list because the
    /// array stays all null.
    /// </summary>
    private List<char> getWordByLenght(int numNeed, int wLenght)
    {
        int numDict = 0;
        string[] words = new string[numNeed];
        if (wLenght == 3)
        {
            numDict = begining.getIntance().listDict_3.Count;
            for (int i = 0; i < numNeed; i++)
            {
                int sub = Random.Range(0, numDict);
                words[i] = begining.getIntance().listDict_3[sub];
            }
        }
        else if (wLenght == 4)
        {
            numDict = begining.getIntance().listDict_4.Count;
            for (int i = 0; i < numNeed; i++)
            {
                int sub = Random.Range(0, numDict);
                words[i] = begining.getIntance().listDict_4[sub];
            }
        }
        else if (wLenght == 5)
        {
            numDict = begining.getIntance().listDict_5.Count;
            for (int i = 0; i < numNeed; i++)
            {
                int sub = Random.Range(0, numDict);
                words[i] = begining.getIntance().listDict_5[sub];
            }
        }
        else if (wLenght == 6)
        {
            numDict = begining.getIntance().listDict_6.Count;
            for (int i = 0; i < numNeed; i++)
            {
                int sub = Random.Range(0, numDict);
                words[i] = begining.getIntance().listDict_6[sub];
            }
        }else if (wLenght == 7)
        {
            numDict = begining.getIntance().listDict_7.Count;
            for (int i = 0; i < numNeed; i++)
            {
                int sub = Random.Range(0, numDict);
                words[i] = begining.getIntance().listDict_7[sub];
            }
        }
        List<char> chars = new List<char>();
        for (int i = 0; i < words.Length; i++)
        {
            // Null or empty entries add no letters, so the result can be shorter than numNeed *
            // wLenght.
            if(words[i] != null && words[i] != string.Empty)
            {
                char[] cs = words[i].ToCharArray();
                chars.AddRange(cs);
            }
        }
        return chars;
    }
    /// <summary>
    /// Picks a real word on the board for the player: it first tries a random length from 3 to 5,
    /// then falls back to 3 letters. If a word is found, its letters are clicked one by one.
    /// </summary>
    public void autoChooseWords()
    {
        int numNeed = Random.Range(3, 6);
        List<string> words = this.getValidWordsInBoard2(numNeed);
        if (words == null || words.Count == 0)
        {
            words = this.getValidWordsInBoard2(3);
        }
        if (words != null && words.Count > 0)
        {
            StartCoroutine(runAutoWord(words));
        }
    }
    /// <summary>
    /// Clicks the matching grid box for each letter, 0.1 seconds apart, through the button's
    /// onClick. This goes through boxClick, so pause, turn and drunk rules still apply.
    /// </summary>
    IEnumerator runAutoWord(List<string> listW)
    {
        for (int i = 0; i < listW.Count; i++)
        {
            string letter = listW[i];
            // Takes the first grid box in index order that shows the letter, is visible and is not
            // flying. Letters with no such box are skipped without a wait.
            GameObject box = this.list_box.FirstOrDefault(s => s.GetComponent<boxControll>().this_char == letter && !s.GetComponent<boxControll>().hidden && !s.GetComponent<boxControll>().flying);
            if (box != null)
            {
                box.GetComponent<Button>().onClick.Invoke();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// With continu true, the side in play keeps the turn: the robot attacks again after 1.5
    /// seconds, or the player's turn effects are checked. With false, the turn passes to the other
    /// side, and a side whose checkThisTurn fails is skipped by flipping again. Nothing happens
    /// once the game has ended.
    /// </summary>
    public void changeTurn(bool continu)
    {
        if (!this.gameEnd)
        {
            this.showWordBoard(true);
            if (continu)
            {
                this.timeWaitPlayer = 0;
                if (secondPlayerTurn)
                {
                    this.secondPlayerAttack(1.5f);
                }
                else
                {
                    this.player.checkTurnEffect();
                }
            }
            else
            {
                this.secondPlayerTurn = !this.secondPlayerTurn;
                if (this.secondPlayerTurn)
                {
                    // Example: if the robot cannot act this turn, the recursive call flips back to
                    // the player, who is in turn checked the same way.
                    if (!this.robot.checkThisTurn())
                    {
                        this.changeTurn(false);
                        return;
                    }
                    this.secondPlayerAttack(1.5f);
                }
                else
                {
                    if (!this.player.checkThisTurn())
                    {
                        this.changeTurn(false);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ends the level as a win. It shows and adds the coin reward, blocks input through pauseGame
    /// and secondPlayerTurn, unlocks the next level if needed, and starts the victory sequence,
    /// which saves after 4 seconds.
    /// </summary>
    public void win()
    {
        this.winBoard.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = this.coinLevel.ToString();
        pauseGame = true;
        this.gameEnd = true;
        this.showWordBoard(false);
        this.secondPlayerTurn = true;
        this.total_coin += this.coinLevel;
        int levelOpen = PlayerPrefs.GetInt("level_open");
        this.showCoin();
        // The unlock only moves forward: winning level 5 with level_open at 5 stores 6, while
        // replaying level 3 with level_open at 6 leaves it unchanged.
        if (levelOpen <= gameControll.this_level)
        {
            Debug.Log(levelOpen);
            levelOpen = gameControll.this_level + 1;
            PlayerPrefs.SetInt("level_open", levelOpen);
        }
        StartCoroutine(this.winGame());
    }
    /// <summary>
    /// Ends the level as a loss. It blocks input like win, but no coins are added and no level is
    /// unlocked; the board still displays coinLevel.
    /// </summary>
    public void loose()
    {
        this.looseBoard.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = this.coinLevel.ToString();
        pauseGame = true;
        this.gameEnd = true;
        this.showWordBoard(false);
        this.secondPlayerTurn = true;
        StartCoroutine(this.looseGame());
    }
    /// <summary>
    /// Plays the victory sound, rolls reward items and moves the camera, then after 4 seconds saves
    /// and shows a board. Level 45 shows the all-levels board and arms finishAll, so the next click
    /// returns to scene 0.
    /// </summary>
    IEnumerator winGame()
    {
        SoundController.playSpeEffect("victory");
        this.setRewardLevel(true);
        this.camFollow.moveEnd();
        yield return new WaitForSeconds(4);
        savePref();
        if(gameControll.this_level == 45)
        {
            this.winBoardAll.SetActive(true);
            this.finishAll = true;
        }
        else{
            this.winBoard.SetActive(true);
        }
    }
    /// <summary>
    /// Rolls consolation items, waits 4 seconds, shows the lose board and saves, so the rolled
    /// items persist after a loss too.
    /// </summary>
    IEnumerator looseGame()
    {
        SoundController.playSpeEffect("defeated");
        this.setRewardLevel(false);
        yield return new WaitForSeconds(4);
        looseBoard.SetActive(true);
        savePref();
    }
    /// <summary>
    /// With show true the camera follows tar in mode num; with show false it returns to the player
    /// in mode 3.
    /// </summary>
    public void showFollowCam(bool show, int num, Transform tar)
    {
        if (show)
        {
            this.camFollow.beginMove(tar, num);
        }
        else
        {
            this.camFollow.beginMove(this.player.transform, 3);
        }
    }
    /// <summary>
    /// Puts an item on grid box index; the chosen-row copy picks it up in createBoxChoose.
    /// </summary>
    public void changeBoxItemType(int index, typeItem typeI, Sprite sp, float val)
    {
        this.list_box[index].GetComponent<boxControll>().changeTypeItem(typeI, sp, val);
    }
    public void clearBoxItem(int index)
    {
        this.list_box[index].GetComponent<boxControll>().clearTypeItem();
    }
    /// <summary>
    /// Clears items from all 25 grid boxes; called after each submitted word before
    /// createItemForBox may place a new one.
    /// </summary>
    public void clearBoxItemAll()
    {
        for (int i = 0; i < this.list_box.Count; i++)
        {
            this.list_box[i].GetComponent<boxControll>().clearTypeItem();
        }
    }
    /// <summary>
    /// Builds the inventory from the counts stored under each item key in PlayerPrefs. A key that
    /// is missing or 0 creates no row, and createSingleItem drops any combination not in all_item.
    /// sortItems then gives every row its final position and listeners.
    /// </summary>
    public void createItemsInvent()
    {
        int blood_DK_10 = PlayerPrefs.GetInt("blood_increase_10");
        int blood_DK_30 = PlayerPrefs.GetInt("blood_increase_30");
        int blood_DK_50 = PlayerPrefs.GetInt("blood_increase_50");
        int blood_DK_70 = PlayerPrefs.GetInt("blood_increase_70");
        int dam_DK_10 = PlayerPrefs.GetInt("damage_increase_10");
        int dam_DK_20 = PlayerPrefs.GetInt("damage_increase_20");
        int dam_DK_30 = PlayerPrefs.GetInt("damage_increase_30");
        int dam_R_15 = PlayerPrefs.GetInt("damage_increase_15");
        int dam_R_25 = PlayerPrefs.GetInt("damage_increase_25");
        int dam_R_35 = PlayerPrefs.GetInt("damage_increase_35");
        int def_T_10 = PlayerPrefs.GetInt("defend_increase_10");
        int def_T_30 = PlayerPrefs.GetInt("defend_increase_30");
        int def_T_50 = PlayerPrefs.GetInt("defend_increase_50");
        int def_T_70 = PlayerPrefs.GetInt("defend_increase_70");
        int poison_10 = PlayerPrefs.GetInt("poison_10");
        int poison_30 = PlayerPrefs.GetInt("poison_30");
        int poison_50 = PlayerPrefs.GetInt("poison_50");
        int poison_70 = PlayerPrefs.GetInt("poison_70");
        int berser = PlayerPrefs.GetInt("berserk");
        int avoid = PlayerPrefs.GetInt("avoiding");
        int bleed = PlayerPrefs.GetInt("bleed");
        int decrease_bleed = PlayerPrefs.GetInt("decrease_Bleed");
        int decrease_headAche = PlayerPrefs.GetInt("decrease_HeadAche");
        int decrease_poison = PlayerPrefs.GetInt("decrease_Poison");
        int decrease_scare = PlayerPrefs.GetInt("decrease_Scare");
        int decrease_stun = PlayerPrefs.GetInt("decrease_Stun");
        int decrease_drunk = PlayerPrefs.GetInt("decrease_Drunk");
        int drunks = PlayerPrefs.GetInt("drunk");
        int dull = PlayerPrefs.GetInt("dull");
        int headAche = PlayerPrefs.GetInt("head_ache");
        int increase_bloodbyTime = PlayerPrefs.GetInt("increase_BloodByTime");
        int luc30 = PlayerPrefs.GetInt("increase_Lucky_30");
        int luc50 = PlayerPrefs.GetInt("increase_Lucky_50");
        int luc70 = PlayerPrefs.GetInt("increase_Lucky_70");
        int turn_1 = PlayerPrefs.GetInt("increase_Turn");
        int turn_r = PlayerPrefs.GetInt("increase_TurnRate");
        int scares = PlayerPrefs.GetInt("scares");
        int s_down = PlayerPrefs.GetInt("slow_down");
        int re_1 = PlayerPrefs.GetInt("resist_effect_1");
        int re_2 = PlayerPrefs.GetInt("resist_effect_2");
        int re_3 = PlayerPrefs.GetInt("resist_effect_3");
        int st1 = PlayerPrefs.GetInt("stun_1");
        int st2 = PlayerPrefs.GetInt("stun_2");
        int st3 = PlayerPrefs.GetInt("stun_3");
        if (blood_DK_10 > 0)
        {
            this.createSingleItem(typeItem.increaseBlood, 10f, blood_DK_10);
        }
        if (blood_DK_30 > 0)
        {
            // The isDrink flag is part of the lookup. Blood 30/50/70, damage 10/20/30, resistance
            // and lucky items are drinks, while blood 10 and damage 15/25/35 are not.
            this.createSingleItem(typeItem.increaseBlood, 30f, blood_DK_30, true);
        }
        if (blood_DK_50 > 0)
        {
            this.createSingleItem(typeItem.increaseBlood, 50f, blood_DK_50, true);
        }
        if (blood_DK_70 > 0)
        {
            this.createSingleItem(typeItem.increaseBlood, 70f, blood_DK_70, true);
        }
        if (dam_DK_10 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 10f, dam_DK_10, true);
        }
        if (dam_DK_20 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 20f, dam_DK_20, true);
        }
        if (dam_DK_30 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 30f, dam_DK_30, true);
        }
        if (dam_R_15 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 15f, dam_R_15);
        }
        if (dam_R_25 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 25f, dam_R_25);
        }
        if (dam_R_35 > 0)
        {
            this.createSingleItem(typeItem.increaseDamage, 35f, dam_R_35);
        }
        if (def_T_10 > 0)
        {
            this.createSingleItem(typeItem.increaseDefend, 10f, def_T_10);
        }
        if (def_T_30 > 0)
        {
            this.createSingleItem(typeItem.increaseDefend, 30f, def_T_30);
        }
        if (def_T_50 > 0)
        {
            this.createSingleItem(typeItem.increaseDefend, 50f, def_T_50);
        }
        if (def_T_70 > 0)
        {
            this.createSingleItem(typeItem.increaseDefend, 70f, def_T_70);
        }
        if (poison_10 > 0)
        {
            this.createSingleItem(typeItem.poison, 10, poison_10);
        }
        if (poison_30 > 0)
        {
            this.createSingleItem(typeItem.poison, 30, poison_30);
        }
        if (poison_50 > 0)
        {
            this.createSingleItem(typeItem.poison, 50, poison_50);
        }
        if (poison_70 > 0)
        {
            this.createSingleItem(typeItem.poison, 70, poison_70);
        }
        if (re_1 > 0)
        {
            this.createSingleItem(typeItem.resistanceEffects, 1, re_1, true);
        }
        if (re_2 > 0)
        {
            this.createSingleItem(typeItem.resistanceEffects, 2f, re_2, true);
        }
        if (re_3 > 0)
        {
            this.createSingleItem(typeItem.resistanceEffects, 3f, re_3, true);
        }
        if (berser > 0)
        {
            this.createSingleItem(typeItem.berserk, 300, berser);
        }
        if (st1 > 0)
        {
            this.createSingleItem(typeItem.stun, 1, st1);
        }
        if (st2 > 0)
        {
            this.createSingleItem(typeItem.stun, 2, st2);
        }
        if (st3 > 0)
        {
            this.createSingleItem(typeItem.stun, 3, st3);
        }
        if (dull > 0)
        {
            this.createSingleItem(typeItem.dull, 50, dull);
        }
        if (bleed > 0)
        {
            this.createSingleItem(typeItem.bleed, 80, bleed);
        }
        if (avoid > 0)
        {
            this.createSingleItem(typeItem.avoiding, 30, avoid);
        }
        if (decrease_bleed > 0)
        {
            this.createSingleItem(typeItem.decreaseBleed, 50f, decrease_bleed);
        }
        if (decrease_headAche > 0)
        {
            this.createSingleItem(typeItem.decreaseHeadAche, 50, decrease_headAche);
        }
        if (decrease_poison > 0)
        {
            this.createSingleItem(typeItem.decreasePoison, 50f, decrease_poison);
        }
        if (decrease_scare > 0)
        {
            this.createSingleItem(typeItem.decreaseScare, 50, decrease_scare);
        }
        if (decrease_stun > 0)
        {
            this.createSingleItem(typeItem.decreaseStun, 1f, decrease_stun);
        }
        if (decrease_drunk > 0)
        {
            this.createSingleItem(typeItem.decreaseDrunk, 50f, decrease_drunk);
        }
        if (drunks > 0)
        {
            this.createSingleItem(typeItem.drunk, 10f, drunks);
        }
        if (headAche > 0)
        {
            this.createSingleItem(typeItem.headAche, 10, headAche);
        }
        if (increase_bloodbyTime > 0)
        {
            this.createSingleItem(typeItem.increaseBloodByTime, 1, increase_bloodbyTime);
        }
        if (luc30 > 0)
        {
            this.createSingleItem(typeItem.increaseLucky, 30f, luc30, true);
        }
        if (luc50 > 0)
        {
            this.createSingleItem(typeItem.increaseLucky, 50f, luc50, true);
        }
        if (luc70 > 0)
        {
            this.createSingleItem(typeItem.increaseLucky, 70f, luc70, true);
        }
        if (turn_1 > 0)
        {
            this.createSingleItem(typeItem.increaseTurn, 1, turn_1);
        }
        if (turn_r > 0)
        {
            this.createSingleItem(typeItem.increaseTurnRate, 50f, turn_r);
        }
        if (scares > 0)
        {
            this.createSingleItem(typeItem.scared, 10f, scares);
        }
        if (s_down > 0)
        {
            this.createSingleItem(typeItem.slowDown, 10f, s_down);
        }
        // createSingleItem only appends rows, so sorting here assigns the positions and listener
        // indexes.
        this.sortItems();
    }
    /// <summary>
    /// Builds one shop row per catalogue entry. Rows are 130 units apart, and the scroll content is
    /// sized to match.
    /// </summary>
    public void createItemShop(){
        // Content height is count * 130 + 100; for example, 20 catalogue items give 2700.
        this.items_par_shop.GetComponent<RectTransform>().sizeDelta = new Vector2(998, this.all_item.Count * 130 + 100);
        for (int i = 0; i < this.all_item.Count; i++)
        {
            int indexI = i;
            GameObject itemOb = Instantiate(this.itemShopPref, Vector3.zero, Quaternion.identity, items_par_shop);
            itemOb.transform.localPosition = new Vector3(-23, -90 - i * 130, 0);
            itemOb.GetComponent<itemControll>().this_type = this.all_item[i].this_type;
            itemOb.GetComponent<itemControll>().value = this.all_item[i].iValue;
            itemOb.GetComponent<itemControll>().cost = this.all_item[i].iCost;
            itemOb.GetComponent<itemControll>().iLevel = this.all_item[i].iLevel;
            itemOb.GetComponent<itemControll>().gc = this;
            itemOb.transform.FindChild("icon").GetComponent<Image>().sprite = this.all_item[i].iSprite;
            // The icon is scaled to 60 wide with its aspect ratio kept: a sprite 1.2 x 0.6 units
            // wide gives 60 / 1.2 = 50, so the icon becomes 60 x 30.
            float _w1 = itemOb.transform.FindChild("icon").GetComponent<Image>().sprite.bounds.size.x;
            float _h1 = itemOb.transform.FindChild("icon").GetComponent<Image>().sprite.bounds.size.y;
            float ratio_w1 = 60 / _w1;
            itemOb.transform.FindChild("icon").GetComponent<RectTransform>().sizeDelta = new Vector2(60, _h1 * ratio_w1);
            itemOb.GetComponent<itemControll>().isDrink = this.all_item[i].isDrink;
            itemOb.transform.FindChild("Text_1").GetComponent<Text>().text = this.all_item[i].iName;
            itemOb.transform.FindChild("Text_2").GetComponent<Text>().text = this.all_item[i].iDescript;
            itemOb.transform.FindChild("btnBuyItem").GetComponent<Button>().onClick.RemoveAllListeners();
            // Both the buy button and the row capture the catalogue index, which equals the row's
            // position in list_items_shop because the two lists are built in the same order.
            itemOb.transform.FindChild("btnBuyItem").GetComponent<Button>().onClick.AddListener(() => itemShopBuyClick(indexI));
            itemOb.GetComponent<Button>().onClick.RemoveAllListeners();
            itemOb.GetComponent<Button>().onClick.AddListener(() => itemShopClick(indexI));
            this.list_items_shop.Add(itemOb);
        }
    }
    /// <summary>
    /// Appends one inventory row for a catalogue item matched on type, value and isDrink, with
    /// count num. Callers must run sortItems afterwards, because the row is not yet positioned or
    /// bound to listeners.
    /// </summary>
    public void createSingleItem(typeItem this_type, float val, int num, bool isDrink = false)
    {
		// SingleOrDefault on a struct list returns default(itemInfo) when nothing matches, and its
		// this_type is none because none is the enum's first value. It throws if more than one
		// entry matches.
		itemInfo item = all_item.SingleOrDefault(s => s.this_type == this_type && s.iValue == val && s.isDrink == isDrink);
        // An unmatched combination creates no row, so saved counts for items missing from the
        // catalogue do not appear.
        if (item.this_type == typeItem.none)
        {
            return;
        }
        GameObject itemOb = Instantiate(this.itemPref, Vector3.zero, Quaternion.identity, items_par_inven);
        itemOb.GetComponent<itemControll>().this_type = this_type;
        itemOb.GetComponent<itemControll>().value = val;
        // The row is added before its count and fields are set.
        this.list_items.Add(itemOb);
        itemOb.GetComponent<itemControll>().addNumExist(num);
        itemOb.GetComponent<itemControll>().gc = this;
		itemOb.transform.FindChild ("icon").GetComponent<Image> ().sprite = item.iSprite;
		float _w1 = itemOb.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.x;
		float _h1 = itemOb.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.y;
		float ratio_w1 = 60 / _w1;
		itemOb.transform.FindChild ("icon").GetComponent<RectTransform> ().sizeDelta = new Vector2(60,_h1*ratio_w1);
        itemOb.GetComponent<itemControll>().isDrink = item.isDrink;
        itemOb.transform.FindChild("Text_1").GetComponent<Text>().text = item.iName;
        itemOb.transform.FindChild("Text_2").GetComponent<Text>().text = item.iDescript;
        itemOb.GetComponent<itemControll>().cost = item.iCost;
        itemOb.GetComponent<itemControll>().iLevel = item.iLevel;
    }
    /// <summary>
    /// Adds num units of an item. When no row has the same type, value and drink flag, a new row is
    /// created and sorted; otherwise the existing row's count goes up and any quick slot showing it
    /// is updated.
    /// </summary>
    public void addItemToInvent(typeItem this_type, float val, int num, bool isDrink)
    {
        var count = this.list_items.Where(s => s.GetComponent<itemControll>().this_type == this_type && s.GetComponent<itemControll>().value == val && s.GetComponent<itemControll>().isDrink == isDrink).Count();
        if (count == 0)
        {
            this.createSingleItem(this_type, val, num, isDrink);
            this.sortItems();
            // Sorting can move rows, so each linked slot is pointed again at its row's new
            // position through the row's stored slot index.
            for (int s = 0; s < this.list_items.Count; s++)
            {
                if (this.list_items[s].GetComponent<itemControll>().indexButControll > -1)
                {
                    this.list_items_buttons[this.list_items[s].GetComponent<itemControll>().indexButControll].GetComponent<itemControll>().indexButControll = s;
                }
            }
        }
        else {
            // Only one matching row can exist, since rows are created only when none match.
            GameObject item = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == this_type && s.GetComponent<itemControll>().value == val && s.GetComponent<itemControll>().isDrink == isDrink);
            item.GetComponent<itemControll>().addNumExist(num);
            // A row linked to a quick slot also updates that slot's copy of the count and its
            // label.
            if (item.GetComponent<itemControll>().indexButControll > -1)
            {
                GameObject buttonItem = this.list_items_buttons[item.GetComponent<itemControll>().indexButControll];
                buttonItem.GetComponent<itemControll>().numExist = item.GetComponent<itemControll>().numExist;
                buttonItem.transform.FindChild("txtNum").GetComponent<Text>().text = item.GetComponent<itemControll>().numExist.ToString();
            }
        }
    }
    /// <summary>
    /// Reorders the inventory and rebuilds each row's name, position and three listeners from its
    /// new position. Any code that adds or removes rows has to call this, because the listeners
    /// hold fixed indexes.
    /// </summary>
    public void sortItems()
    {
        // Drinks come first (true sorts before false under descending order), then rows follow
        // enum order and then ascending value.
        this.list_items = (this.list_items.OrderByDescending(s=>s.GetComponent<itemControll>().isDrink).ThenBy(s => s.GetComponent<itemControll>().this_type).ThenBy(s => s.GetComponent<itemControll>().value)).ToList();
        // Content height follows the same formula as the shop: count * 130 + 100.
        this.items_par_inven.GetComponent<RectTransform>().sizeDelta = new Vector2(998, this.list_items.Count * 130 + 100);
        for (int s = 0; s < this.list_items.Count; s++)
        {
            // The captured copy is the row's position after sorting, which is what
            // itemInventClick, itemInventUseClick and itemInventSellClick index into list_items.
            int indexI = s;
            this.list_items[s].name = s.ToString();
            this.list_items[s].transform.localPosition = new Vector3(-23, -90 - s * 130, 0);
            this.list_items[s].GetComponent<Button>().onClick.RemoveAllListeners();
            this.list_items[s].GetComponent<Button>().onClick.AddListener(() => itemInventClick(indexI));
            this.list_items[s].transform.FindChild("btnUseItem").GetComponent<Button>().onClick.RemoveAllListeners();
            this.list_items[s].transform.FindChild("btnUseItem").GetComponent<Button>().onClick.AddListener(() => itemInventUseClick(indexI));
            this.list_items[s].transform.FindChild("btnSellItem").GetComponent<Button>().onClick.RemoveAllListeners();
            this.list_items[s].transform.FindChild("btnSellItem").GetComponent<Button>().onClick.AddListener(() => itemInventSellClick(indexI));
        }
    }
    /// <summary>
    /// Writes the count of every known item, plus total_coin, to the same PlayerPrefs keys
    /// createItemsInvent reads. An item with no inventory row is written as 0, so used-up or sold
    /// items are cleared from the save.
    /// </summary>
    public void savePref()
    {
        // Rows are matched on type and, where a type has several strengths, on value, but not on
        // isDrink; keys with a single strength match on type alone.
        GameObject blood_DK_10 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseBlood && s.GetComponent<itemControll>().value == 10);
        GameObject blood_DK_30 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseBlood && s.GetComponent<itemControll>().value == 30);
        GameObject blood_DK_50 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseBlood && s.GetComponent<itemControll>().value == 50);
        GameObject blood_DK_70 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseBlood && s.GetComponent<itemControll>().value == 70);
        GameObject dam_DK_10 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 10);
        GameObject dam_DK_20 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 20);
        GameObject dam_DK_30 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 30);
        GameObject dam_R_15 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 15);
        GameObject dam_R_25 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 25);
        GameObject dam_R_35 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDamage && s.GetComponent<itemControll>().value == 35);
        GameObject def_T_10 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDefend && s.GetComponent<itemControll>().value == 10);
        GameObject def_T_30 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDefend && s.GetComponent<itemControll>().value == 30);
        GameObject def_T_50 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDefend && s.GetComponent<itemControll>().value == 50);
        GameObject def_T_70 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseDefend && s.GetComponent<itemControll>().value == 70);
        GameObject poison_10 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.poison && s.GetComponent<itemControll>().value == 10);
        GameObject poison_30 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.poison && s.GetComponent<itemControll>().value == 30);
        GameObject poison_50 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.poison && s.GetComponent<itemControll>().value == 50);
        GameObject poison_70 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.poison && s.GetComponent<itemControll>().value == 70);
        GameObject re_1 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.resistanceEffects && s.GetComponent<itemControll>().value == 1);
        GameObject re_2 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.resistanceEffects && s.GetComponent<itemControll>().value == 2);
        GameObject re_3 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.resistanceEffects && s.GetComponent<itemControll>().value == 3);
        GameObject st_1 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.stun && s.GetComponent<itemControll>().value == 1);
        GameObject st_2 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.stun && s.GetComponent<itemControll>().value == 2);
        GameObject st_3 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.stun && s.GetComponent<itemControll>().value == 3);
        GameObject berserk = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.berserk);
        GameObject dull = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.dull);
        GameObject bleeding = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.bleed);
        GameObject avoiding = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.avoiding);
        GameObject dec_bleeding = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreaseBleed);
        GameObject dec_head = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreaseHeadAche);
        GameObject dec_poison = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreasePoison);
        GameObject dec_scare = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreaseScare);
        GameObject dec_stun = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreaseStun);
        GameObject dec_drunk = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.decreaseDrunk);
        GameObject drunk = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.drunk);
        GameObject h_ache = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.headAche);
        GameObject inc_by_time = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseBloodByTime);
        GameObject luc_30 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseLucky && s.GetComponent<itemControll>().value == 30);
        GameObject luc_50 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseLucky && s.GetComponent<itemControll>().value == 50);
        GameObject luc_70 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseLucky && s.GetComponent<itemControll>().value == 70);
        GameObject t_1 = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseTurn);
        GameObject t_r = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.increaseTurnRate);
        GameObject scare = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.scared);
        GameObject s_down = this.list_items.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == typeItem.slowDown);
        if (blood_DK_10 != null)
        {
            PlayerPrefs.SetInt("blood_increase_10", blood_DK_10.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("blood_increase_10", 0);
        }
        if (blood_DK_30 != null)
        {
            PlayerPrefs.SetInt("blood_increase_30", blood_DK_30.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("blood_increase_30", 0);
        }
        if (blood_DK_50 != null)
        {
            PlayerPrefs.SetInt("blood_increase_50", blood_DK_50.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("blood_increase_50", 0);
        }
        if (blood_DK_70 != null)
        {
            PlayerPrefs.SetInt("blood_increase_70", blood_DK_70.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("blood_increase_70", 0);
        }
        if (dam_DK_10 != null)
        {
            PlayerPrefs.SetInt("damage_increase_10", dam_DK_10.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_10", 0);
        }
        if (dam_DK_20 != null)
        {
            PlayerPrefs.SetInt("damage_increase_20", dam_DK_20.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_20", 0);
        }
        if (dam_DK_30 != null)
        {
            PlayerPrefs.SetInt("damage_increase_30", dam_DK_30.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_30", 0);
        }
        if (dam_R_15 != null)
        {
            PlayerPrefs.SetInt("damage_increase_15", dam_R_15.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_15", 0);
        }
        if (dam_R_25 != null)
        {
            PlayerPrefs.SetInt("damage_increase_25", dam_R_25.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_25", 0);
        }
        if (dam_R_35 != null)
        {
            PlayerPrefs.SetInt("damage_increase_35", dam_R_35.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("damage_increase_35", 0);
        }
        if (berserk != null)
        {
            PlayerPrefs.SetInt("berserk", berserk.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("berserk", 0);
        }
        if (avoiding != null)
        {
            PlayerPrefs.SetInt("avoiding", avoiding.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("avoiding", 0);
        }
        if (bleeding != null)
        {
            PlayerPrefs.SetInt("bleed", bleeding.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("bleed", 0);
        }
        if (dec_bleeding != null)
        {
            PlayerPrefs.SetInt("decrease_Bleed", dec_bleeding.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_Bleed", 0);
        }
        if (dec_head != null)
        {
            PlayerPrefs.SetInt("decrease_HeadAche", dec_head.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_HeadAche", 0);
        }
        if (dec_poison != null)
        {
            PlayerPrefs.SetInt("decrease_Poison", dec_poison.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_Poison", 0);
        }
        if (dec_scare != null)
        {
            PlayerPrefs.SetInt("decrease_Scare", dec_scare.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_Scare", 0);
        }
        if (dec_stun != null)
        {
            PlayerPrefs.SetInt("decrease_Stun", dec_stun.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_Stun", 0);
        }
        if (dec_drunk != null)
        {
            PlayerPrefs.SetInt("decrease_Drunk", dec_drunk.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("decrease_Drunk", 0);
        }
        if (def_T_10 != null)
        {
            PlayerPrefs.SetInt("defend_increase_10", def_T_10.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("defend_increase_10", 0);
        }
        if (def_T_30 != null)
        {
            PlayerPrefs.SetInt("defend_increase_30", def_T_30.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("defend_increase_30", 0);
        }
        if (def_T_50 != null)
        {
            PlayerPrefs.SetInt("defend_increase_50", def_T_50.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("defend_increase_50", 0);
        }
        if (def_T_70 != null)
        {
            PlayerPrefs.SetInt("defend_increase_70", def_T_70.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("defend_increase_70", 0);
        }
        if (drunk != null)
        {
            PlayerPrefs.SetInt("drunk", drunk.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("drunk", 0);
        }
        if (dull != null)
        {
            PlayerPrefs.SetInt("dull", dull.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("dull", 0);
        }
        if (h_ache != null)
        {
            PlayerPrefs.SetInt("head_ache", h_ache.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("head_ache", 0);
        }
        if (inc_by_time != null)
        {
            PlayerPrefs.SetInt("increase_BloodByTime", inc_by_time.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_BloodByTime", 0);
        }
        if (luc_30 != null)
        {
            PlayerPrefs.SetInt("increase_Lucky_30", luc_30.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_Lucky_30", 0);
        }
        if (luc_50 != null)
        {
            PlayerPrefs.SetInt("increase_Lucky_50", luc_50.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_Lucky_50", 0);
        }
        if (luc_70 != null)
        {
            PlayerPrefs.SetInt("increase_Lucky_70", luc_70.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_Lucky_70", 0);
        }
        if (t_1 != null)
        {
            PlayerPrefs.SetInt("increase_Turn", t_1.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_Turn", 0);
        }
        if (t_r != null)
        {
            PlayerPrefs.SetInt("increase_TurnRate", t_r.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("increase_TurnRate", 0);
        }
        if (poison_10 != null)
        {
            PlayerPrefs.SetInt("poison_10", poison_10.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("poison_10", 0);
        }
        if (poison_30 != null)
        {
            PlayerPrefs.SetInt("poison_30", poison_30.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("poison_30", 0);
        }
        if (poison_50 != null)
        {
            PlayerPrefs.SetInt("poison_50", poison_50.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("poison_50", 0);
        }
        if (poison_70 != null)
        {
            PlayerPrefs.SetInt("poison_70", poison_70.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("poison_70", 0);
        }
        if (re_1 != null)
        {
            PlayerPrefs.SetInt("resist_effect_1", re_1.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("resist_effect_1", 0);
        }
        if (re_2 != null)
        {
            PlayerPrefs.SetInt("resist_effect_2", re_2.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("resist_effect_2", 0);
        }
        if (re_3 != null)
        {
            PlayerPrefs.SetInt("resist_effect_3", re_3.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("resist_effect_3", 0);
        }
        if (scare != null)
        {
            PlayerPrefs.SetInt("scares", scare.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("scares", 0);
        }
        if (s_down != null)
        {
            PlayerPrefs.SetInt("slow_down", s_down.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("slow_down", 0);
        }
        if (st_1 != null)
        {
            PlayerPrefs.SetInt("stun_1", st_1.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("stun_1", 0);
        }
        if (st_2 != null)
        {
            PlayerPrefs.SetInt("stun_2", st_2.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("stun_2", 0);
        }
        if (st_3 != null)
        {
            PlayerPrefs.SetInt("stun_3", st_3.GetComponent<itemControll>().numExist);
        }
        else
        {
            PlayerPrefs.SetInt("stun_3", 0);
        }
        // Coins are saved together with the items, so buying and selling only stick once this
        // runs.
        PlayerPrefs.SetFloat("total_coin", this.total_coin);
    }
    /// <summary>
    /// Removes the row, re-sorts to rebind the remaining listeners, then destroys the object.
    /// </summary>
    public void removeItem(GameObject ob)
    {
        this.list_items.Remove(ob);
        this.sortItems();
        Destroy(ob);
    }
    /// <summary>
    /// Shows or hides the inventory. When rows exist, the info bar shows the first row's level and
    /// full cost; itemInventClick shows half the cost for a clicked row.
    /// </summary>
    public void showInventory(bool val)
    {
        this.inventory.SetActive(val);
        if (this.list_items.Count > 0)
        {
            itemControll firstItem = this.list_items[0].GetComponent<itemControll>();
            this.inventory.transform.FindChild("info_bar").FindChild("txt_level").GetComponent<Text>().text = "Level " + firstItem.iLevel;
            this.inventory.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = firstItem.cost.ToString();
        }
    }
    /// <summary>
    /// Shows or hides the shop, with the info bar filled from the first shop row.
    /// </summary>
    public void showShop(bool val)
    {
        this.shop.SetActive(val);
        if (this.list_items_shop.Count > 0)
        {
            itemControll firstItem = this.list_items_shop[0].GetComponent<itemControll>();
            this.shop.transform.FindChild("info_bar").FindChild("txt_level").GetComponent<Text>().text = "Level " + firstItem.iLevel;
            this.shop.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = firstItem.cost.ToString();
        }


    }
    /// <summary>
    /// Sets pauseGame even when hiding the board; callers that resume call pause(false) afterwards.
    /// </summary>
    private void showOption(bool val)
    {
        this.optionBoard.SetActive(val);
        this.showHightLightBox(false);
        this.showWordBoard(false);
        pauseGame = true;
    }
    /// <summary>
    /// Like showOption, it always leaves pauseGame set and hides the highlight and the grid.
    /// </summary>
    private void showResign(bool val)
    {
        this.resignBoard.SetActive(val);
        this.showHightLightBox(false);
        this.showWordBoard(false);
        pauseGame = true;
    }
    /// <summary>
    /// Puts inventory row index into a quick slot. If the row is already in a slot, nothing
    /// changes.
    /// </summary>
    public void itemInventUseClick(int index)
    {
        SoundController.playSpeEffect("useItem");
        itemControll itemOb = this.list_items[index].GetComponent<itemControll>();
        if (itemOb.indexButControll > -1)
        {
            return;
        }
        GameObject buttonItem;
        // Drinks and other items use separate slot groups: the first empty slot of the matching
        // kind is used.
        if (itemOb.isDrink)
        {
            List<GameObject> list_buttons = this.list_items_buttons.Where(s => s.GetComponent<itemControll>().this_type == typeItem.none && s.GetComponent<itemControll>().isDrink == true).ToList();
            if (list_buttons.Count > 0)
            {
                buttonItem = list_buttons[0];
            }
            else
            {
                // If no slot is free, the slot last clicked while paused is used, moved into the
                // right range: drink indexes above 1 become 0, and other indexes below 2 become 2.
                this.indexButItemChoose = (this.indexButItemChoose > 1) ? 0 : this.indexButItemChoose;
                buttonItem = this.list_items_buttons[this.indexButItemChoose];
            }
        }
        else
        {
            List<GameObject> list_buttons = this.list_items_buttons.Where(s => s.GetComponent<itemControll>().this_type == typeItem.none && s.GetComponent<itemControll>().isDrink == false).ToList();
            if (list_buttons.Count > 0)
            {
                buttonItem = list_buttons[0];
            }
            else
            {
                this.indexButItemChoose = (this.indexButItemChoose < 2) ? 2 : this.indexButItemChoose;
                buttonItem = this.list_items_buttons[this.indexButItemChoose];
            }

        }
        // A slot that already holds another row unlinks that row: its use button turns white again
        // and its link goes back to -1.
        if (buttonItem.GetComponent<itemControll>().indexButControll > -1)
        {
            this.list_items[buttonItem.GetComponent<itemControll>().indexButControll].transform.FindChild("btnUseItem").GetComponent<Image>().color = Color.white;
            this.list_items[buttonItem.GetComponent<itemControll>().indexButControll].GetComponent<itemControll>().indexButControll = -1;
        }
        // The slot copies the row's type, value, count and cost, so usingItem can work from the
        // slot alone.
        buttonItem.GetComponent<itemControll>().this_type = itemOb.this_type;
        buttonItem.GetComponent<itemControll>().value = itemOb.value;
        buttonItem.GetComponent<itemControll>().numExist = itemOb.numExist;
        buttonItem.GetComponent<itemControll>().cost = itemOb.cost;
        // The link goes both ways: the slot stores the row position, and the row stores the slot
        // position.
        buttonItem.GetComponent<itemControll>().indexButControll = index;
        itemInfo item_sp = this.all_item.SingleOrDefault(s => s.this_type == itemOb.this_type && s.iValue == itemOb.value && s.isDrink == itemOb.isDrink);
        buttonItem.transform.FindChild("icon").GetComponent<Image>().sprite = item_sp.iSprite;
		float _w1 = buttonItem.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.x;
		float _h1 = buttonItem.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.y;
		float ratio_w1 = 60 / _w1;
		buttonItem.transform.FindChild ("icon").GetComponent<RectTransform> ().sizeDelta = new Vector2(60,_h1*ratio_w1);
        
        buttonItem.transform.FindChild("icon").GetComponent<Image>().gameObject.SetActive(true);
        buttonItem.transform.FindChild("txtNum").GetComponent<Text>().text = itemOb.numExist.ToString();
        // A gray use button marks a row that is already in a slot.
        this.list_items[index].transform.FindChild("btnUseItem").GetComponent<Image>().color = Color.gray;
        itemOb.indexButControll = this.list_items_buttons.IndexOf(buttonItem);
    }
    /// <summary>
    /// Sells every unit of row index for half price. It clears any quick slot showing the row,
    /// shifts the links of later rows, then removes the row and re-sorts.
    /// </summary>
    public void itemInventSellClick(int index)
    {
        SoundController.playSpeEffect("sell");
        itemControll itemOb = this.list_items[index].GetComponent<itemControll>();
        // Refund is cost * count * 50 / 100: a row of 3 units costing 40 pays 60.
        this.total_coin += itemOb.cost * itemOb.numExist * 50 / 100;
        this.showCoin();
        // Rows after index move up one once it is removed, so slots pointing past it are moved
        // down one to match.
        for (int i = 0; i < this.list_items_buttons.Count; i++)
        {
            if (this.list_items_buttons[i].GetComponent<itemControll>().indexButControll > index)
            {
                this.list_items_buttons[i].GetComponent<itemControll>().indexButControll--;
            }
        }
        if (itemOb.indexButControll > -1)
        {
            this.list_items_buttons[itemOb.indexButControll].transform.FindChild("icon").GetComponent<Image>().gameObject.SetActive(false);
            this.list_items_buttons[itemOb.indexButControll].transform.FindChild("txtNum").GetComponent<Text>().text = string.Empty;
            this.list_items_buttons[itemOb.indexButControll].GetComponent<itemControll>().value = 0;
            this.list_items_buttons[itemOb.indexButControll].GetComponent<itemControll>().this_type = typeItem.none;
            this.list_items_buttons[itemOb.indexButControll].GetComponent<itemControll>().indexButControll = -1;
            // The emptied slot takes the sold item's drink flag, which keeps it in the same slot
            // group for itemInventUseClick's search for an empty slot.
            this.list_items_buttons[itemOb.indexButControll].GetComponent<itemControll>().isDrink = itemOb.isDrink;
        }
        // Removal and destruction come before sortItems so the rebuilt listeners cover only the
        // remaining rows.
        this.list_items.RemoveAt(index);
        Destroy(itemOb.gameObject);
        this.sortItems();

    }
    /// <summary>
    /// Buys one unit if enough coins are held, adding it through addItemToInvent so it stacks with
    /// an existing row.
    /// </summary>
    public void itemShopBuyClick(int index)
    {
        itemControll itemOb = this.list_items_shop[index].GetComponent<itemControll>();
        if (this.total_coin >= itemOb.cost)
        {
            this.addItemToInvent(itemOb.this_type, itemOb.value, 1, itemOb.isDrink);
            this.total_coin -= itemOb.cost;
            this.showCoin();
            SoundController.playSpeEffect("buy");
        }
    }
    /// <summary>
    /// Shows the clicked shop row's level and full cost in the shop info bar.
    /// </summary>
    public void itemShopClick(int index)
    {
        SoundController.playSpeEffect("button");
        itemControll itemOb = this.list_items_shop[index].GetComponent<itemControll>();
        this.shop.transform.FindChild("info_bar").FindChild("txt_level").GetComponent<Text>().text = "Level " + itemOb.iLevel;
        this.shop.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = itemOb.cost.ToString();
    }
    /// <summary>
    /// Shows the clicked inventory row's level and its sale price of half the cost, matching
    /// itemInventSellClick.
    /// </summary>
    public void itemInventClick(int index)
    {
        SoundController.playSpeEffect("button");
        itemControll itemOb = this.list_items[index].GetComponent<itemControll>();
        this.inventory.transform.FindChild("info_bar").FindChild("txt_level").GetComponent<Text>().text = "Level " + itemOb.iLevel;
        this.inventory.transform.FindChild("info_bar").FindChild("txt_coin").GetComponent<Text>().text = (itemOb.cost * 50 / 100).ToString();
    }
    /// <summary>
    /// Rolls 0 to 3 random catalogue items and adds each to the inventory, whether the level was
    /// won or lost. It also builds a display row per distinct item on the win or lose board, and
    /// repeated items only raise that row's count.
    /// </summary>
    void setRewardLevel(bool winthis)
    {
        // The int overload excludes the upper bound, so 0 to 3 items are rolled, and 0 adds
        // nothing.
        int numRand = UnityEngine.Random.Range(0, 4);
        Debug.Log(numRand);
        if (numRand > 0)
        {
            int offsetY = 0;
            for (int i = 0; i < numRand; i++)
            {
                int randIndex = Random.Range(0, all_item.Count);
                addItemToInvent(all_item[randIndex].this_type, all_item[randIndex].iValue, 1, all_item[randIndex].isDrink);
                // A reward row is matched on type, value and drink flag, the same key the
                // inventory uses.
                if (this.list_items_reward.Where(s => s.GetComponent<itemControll>().this_type == all_item[randIndex].this_type && s.GetComponent<itemControll>().value == all_item[randIndex].iValue
                    && s.GetComponent<itemControll>().isDrink == all_item[randIndex].isDrink).Count() > 0)
                {
                    GameObject itemContSing = this.list_items_reward.SingleOrDefault(s => s.GetComponent<itemControll>().this_type == all_item[randIndex].this_type && s.GetComponent<itemControll>().value == all_item[randIndex].iValue
                    && s.GetComponent<itemControll>().isDrink == all_item[randIndex].isDrink);
                    itemContSing.GetComponent<itemControll>().addNumExist(1);
                }
                else
                {
                    GameObject itemContain = Instantiate(this.itemWinPref, Vector3.zero, Quaternion.identity);
                    itemContain.GetComponent<itemControll>().this_type = all_item[randIndex].this_type;
                    itemContain.GetComponent<itemControll>().value = all_item[randIndex].iValue;
                    itemContain.GetComponent<itemControll>().gc = this;
                    itemContain.GetComponent<itemControll>().addNumExist(1);
                    itemContain.GetComponent<itemControll>().cost = all_item[randIndex].iCost;
                    itemContain.GetComponent<itemControll>().iLevel = all_item[randIndex].iLevel;
                    itemContain.transform.FindChild("icon").GetComponent<Image>().sprite = all_item[randIndex].iSprite;
                    // Rows on the lose board are gray.
                    if (winthis)
                    {
                        itemContain.transform.SetParent(this.items_par_win);
                    }
                    else {
                        itemContain.transform.SetParent(this.items_par_loose);
                        itemContain.transform.FindChild("icon").GetComponent<Image>().color = Color.gray;
                    }
                    itemContain.transform.localScale = Vector3.one;
					// offsetY counts only new display rows, so stacked duplicates leave no gaps.
					itemContain.transform.localPosition = new Vector3(-23, -90 - offsetY * 130, 0);
					float _w1 = itemContain.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.x;
					float _h1 = itemContain.transform.FindChild ("icon").GetComponent<Image> ().sprite.bounds.size.y;
					float ratio_w1 = 60 / _w1;
					itemContain.transform.FindChild ("icon").GetComponent<RectTransform> ().sizeDelta = new Vector2(60,_h1*ratio_w1);
                    itemContain.GetComponent<itemControll>().isDrink = all_item[randIndex].isDrink;
                    itemContain.transform.FindChild("Text_1").GetComponent<Text>().text = all_item[randIndex].iName;
                    itemContain.transform.FindChild("Text_2").GetComponent<Text>().text = all_item[randIndex].iDescript;
                    this.list_items_reward.Add(itemContain);
                    offsetY++;
                }
            }
        }
    }
    /// <summary>
    /// One catalogue entry as edited in the inspector. Type, value and drink flag together identify
    /// an item everywhere in this class.
    /// </summary>
    [System.Serializable]
	public struct itemInfo{
		public string iName;
		public string iDescript;
		public typeItem this_type;
		public float iCost;
		public float iValue;
		public Sprite iSprite;
        public bool isDrink;
        public int iLevel;
	}
	/// <summary>
	/// none must stay first so that default(itemInfo) reads as no item in createSingleItem and
	/// empty slots read as none. sortItems also orders rows by this declaration order.
	/// </summary>
	public enum typeItem{
		none,
		increaseDamage,
		increaseBlood,
        increaseDefend,
        poison,
        berserk,
        resistanceEffects,
        bleed,
        stun,
        dull,
        increaseLucky,
        drunk,
        scared,
        increaseTurn,
        avoiding,
        slowDown,
        headAche,
        increaseTurnRate,
        decreaseBleed,
        decreaseDrunk,
        decreaseStun,
        decreaseScare,
        decreaseHeadAche,
        decreasePoison,
        increaseBloodByTime
	};
}
