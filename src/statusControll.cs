/*
 * One status icon. It holds a sprite, its index, a turn count and how many times it was shown, and
 * hands itself back to its listStatus when the count runs out or it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class statusControll : MonoBehaviour {
    private Image thisSP;
    public int numTurn;
    private listStatus parrentControll;
    public int index;
    public int numShow;
	void Start () {
		
	}
    /// <summary>
    /// This must run before showStatus, which uses the Image cached here.
    /// </summary>
    public void setUp(listStatus pr)
    {
        parrentControll = pr;
        thisSP = GetComponent<Image>();
    }
    public void showStatus(Sprite sp,int numTurn = 1 ,int index1 = 0)
    {
        index = index1;
        thisSP.sprite = sp;
        this.numTurn = numTurn;
        numShow++;
    }
    public void checkTurn()
    {
        numTurn--;
        if(numTurn<=0)
        {
            hideStatus();
        }
    }
    public void hideStatus()
    {
        parrentControll.hideStatus(this);
        gameObject.SetActive(false);
    }
}
