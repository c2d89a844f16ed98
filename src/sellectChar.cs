/*
 * Runs the character-select screen. The arrow buttons step through seven worms and switch on the
 * matching name, description, ability image and model. The confirm button stores the chosen index
 * in gameControll.playerIndex and then loads scene 2. Other buttons open the options, go back to
 * scene 0, and toggle music or sound.
 */
using UnityEngine;

public class sellectChar : MonoBehaviour {
    public GameObject[] wormName;
    public GameObject[] worm_ability_image;
    public GameObject[] worm_desCript;
    public GameObject[] worms;
    public GameObject optionBoard;
    public Sprite[] wormNick;
    private int wormIndex;
    private int numWorm;
    void Start () {
        // The worm count is fixed here rather than taken from the arrays, so wormName needs at
        // least this many entries.
        numWorm = 7;

        // Passing 0 only shows the entries for the starting index.
        changeWorm(0);
    }

    public void buttonClick(int num)
    {
        if (num == 0)
        {
            showOption(true);
        }
        else if (num == 1)
        {
            loadingScenes.instance.loadingScene(0);
        }
        else if (num == 2)
        {
            changeWorm(-1);
        }
        else if (num == 3)
        {
            changeWorm(1);
        }
        else if (num == 4)
        {
            // playerIndex is a static field, so the choice carries into the scene that is loaded
            // next.
            gameControll.playerIndex = wormIndex;
            loadingScenes.instance.loadingScene(2);


        }
        else if (num == 5)
        {
            showOption(false);
        }
        else if (num == 6)
        {
            bool action = SoundController.musicButtonClick();
            optionBoard.transform.FindChild("btnMusic").FindChild("1").gameObject.SetActive(!action);
            optionBoard.transform.FindChild("btnMusic").FindChild("2").gameObject.SetActive(action);
        }
        else if (num == 7)
        {
            bool action = SoundController.effectButtonClick();
            optionBoard.transform.FindChild("btnSound").FindChild("1").gameObject.SetActive(!action);
            optionBoard.transform.FindChild("btnSound").FindChild("2").gameObject.SetActive(action);
        }
    }

    void changeWorm(int num)
    {
        // The old name is hidden before the index moves, so only one name is ever active.
        wormName[wormIndex].gameObject.SetActive(false);
        wormIndex += num;
        // Stepping wraps around. From 6, adding 1 gives 7, which becomes 0. From 0, subtracting 1
        // gives -1, which becomes 6.
        if(wormIndex == numWorm)
        {
            wormIndex = 0;
        }
        if (wormIndex == -1)
        {
            wormIndex = numWorm-1;
        }
        wormName[wormIndex].gameObject.SetActive(true);
        changeCharDescript();
        changeCharAbility_image();
        changeWormModel();
    }
    void changeCharDescript()
    {
        // Every entry is switched off first, so an index past the end of the array leaves none of
        // them shown.
        for (int i = 0; i < worm_desCript.Length;i++ )
        {
            worm_desCript[i].SetActive(false);
        }
        if (wormIndex < worm_desCript.Length)
        {
            worm_desCript[wormIndex].SetActive(true);
        }
    }
    void changeCharAbility_image()
    {
        for (int i = 0; i < worm_ability_image.Length; i++)
        {
            worm_ability_image[i].SetActive(false);
        }
        if (wormIndex < worm_ability_image.Length)
        {
            worm_ability_image[wormIndex].SetActive(true);
        }
    }
    void changeWormModel()
    {
        for (int i = 0; i < worms.Length; i++)
        {
            worms[i].SetActive(false);
        }
        Debug.Log(wormIndex);
        if (wormIndex < worms.Length)
        {
            worms[wormIndex].SetActive(true);
        }

    }

    void showOption(bool val)
    {
        optionBoard.SetActive(val);
    }
}
