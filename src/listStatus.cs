/*
 * Pools status icons under this object and shows one icon per sprite index, each with a number of
 * turns left. showStatus reuses the icon already showing that index, or takes one from the pool
 * and moves it between the two lists. statusControll.hideStatus calls back into
 * hideStatus(statusControll) to return the icon to the pool. checkTurnExit counts every shown icon
 * down by one turn, and showBlood writes a number to a text that clears after one second.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class listStatus : MonoBehaviour {
    public GameObject statusPref;
    public Sprite[] statusSp;
    public Text bloodText;
    private List<statusControll> statusPool = new List<statusControll>();
    private List<statusControll> statusShowing = new List<statusControll>();
	void Start () {
        createStatus();
	}
    /// <summary>
    /// Each icon is given this list through setUp so it can hand itself back later, and it waits
    /// inactive in the pool.
    /// </summary>
    void createStatus()
    {
        GameObject a = Instantiate(statusPref, this.transform);
        a.GetComponent<statusControll>().setUp(this);
        a.transform.localScale = Vector3.one;
        a.transform.localRotation = Quaternion.identity;
        statusPool.Add(a.GetComponent<statusControll>());
        a.SetActive(false);
        

    }
    statusControll getStatus()
    {
        if (statusPool.Count == 0)
        {
            createStatus();

        }
        return(statusPool[0]);
    }

    public void showStatus(int spIndex, int numTurn)
    {
        StartCoroutine(showStatus1(spIndex, numTurn));
    }
    /// <summary>
    /// A numTurn of -1 marks a timed icon, which is hidden one second after the last call for it
    /// instead of being counted down by turns.
    /// </summary>
    public IEnumerator showStatus1(int spIndex, int numTurn)
    {
        
        // The lookup by index comes first, so a second call for the same index refreshes that icon
        // instead of adding another one.
        statusControll st = statusShowing.SingleOrDefault(s => s.index == spIndex);
        if(!st){
            st = getStatus();
            statusShowing.Add(st);
            statusPool.Remove(st);
            st.gameObject.SetActive(true);
        }
        st.showStatus(statusSp[spIndex], numTurn,spIndex);
        st.transform.localPosition = Vector3.zero;
        if (numTurn == -1)
        {
            int shown = st.numShow;
            yield return new WaitForSeconds(1f);
            // A later call for this icon leaves the hiding to its own second.
            if (st.numShow == shown)
            {
                hideStatus(spIndex);
            }
        }

    }
    public void hideStatus(int index)
    {
        statusControll a = statusShowing.SingleOrDefault(s => s.index == index);


        if (a)
        {
            a.hideStatus();
        }
        
    }

    public void hideStatus(statusControll st)
    {
        statusPool.Add(st);
        statusShowing.Remove(st);
    }

    public void showBlood(float num)
    {
        bloodText.text = num.ToString();
        Invoke("hideBlood", 1);
    }
    void hideBlood()
    {

        bloodText.text =string.Empty;
    }
    public void checkTurnExit()
    {
        if(statusShowing.Count>0)
        {
            for (int i = statusShowing.Count - 1; i >= 0; i--)
            {
                statusShowing[i].checkTurn();
            }
        }
    }

}
