/*
 * Drives the main menu. buttonClick maps each button's number to an action: opening options or
 * credits, loading scene 1, opening external links, or toggling music and sound. While the credits
 * are open, Update scrolls the credit text upward and wraps it back to the bottom.
 */
using UnityEngine;

public class main_menu : MonoBehaviour {
    public GameObject optionBoard;
    public GameObject creditBoard;
    private bool runCredit = false;
    public GameObject textRun;
	void Start () {
        // GetInt returns 0 when the key was never saved, so the tutorial is turned on for a first
        // run.
        int level_opend = PlayerPrefs.GetInt("level_open");
        if (level_opend == 0)
        {
            Debug.Log(111222);
            gameControll.showTut = true;
        }
    }
	
	void Update () {
		if(runCredit)
        {
            textRun.transform.Translate(Vector3.up * Time.deltaTime*0.2f);
            // Once the text rises past y 360 it restarts at -350, which gives an endless scroll.
            // Buttons 4 and 5 reset the text to that same starting point.
            if (textRun.transform.localPosition.y >= 360)
            {
                textRun.transform.localPosition = new Vector3(0, -350, 0);
            }
        }
	}
    public void buttonClick(int num)
    {
        if (num == 0)
        {
            showOption(true);
        }
        else if (num == 1)
        {
            loadingScenes.instance.loadingScene(1);
        }
        else if (num == 2)
        {
            
            Application.OpenURL("https://store.example/apps/details?id=com.example.wordgame3d");
        }
        else if (num == 3)
        {
            Application.OpenURL("https://social.example/examplestudio/");
        }
        else if (num == 4)
        {
            creditBoard.SetActive(true);
            textRun.transform.localPosition = new Vector3(0, -350, 0);
            runCredit = true;
        }
        else if (num == 5)
        {
            showOption(false);
            runCredit = false;
            textRun.transform.localPosition = new Vector3(0, -350, 0);
        }
        else if (num == 16)
        {
            creditBoard.SetActive(false);
        }
        else if (num == 6)
        {
            // The returned flag picks which of the two child images under btnMusic is shown.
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
    void showOption(bool val)
    {
        optionBoard.SetActive(val);
    }
}
