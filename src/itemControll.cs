/*
 * Keeps a count for one inventory item, shows that count on the Text under the child "icon", and
 * asks the gameControll to remove the item's object once the count drops to zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemControll : MonoBehaviour {
    public gameControll.typeItem this_type;
    public Sprite spite;
    public int numExist = 0;
    public int iLevel;
    public float value;
    public float cost;
    public bool isDrink = false;
    public int indexButControll = -1;
    void Start () {
        indexButControll = -1;
	}

    public gameControll gc;
    /// <summary>
    /// num may be negative, and gc must be set before the count can reach zero.
    /// </summary>
    public void addNumExist(int num)
    {

        numExist += num;
        changeNumExist();
        if (numExist <= 0)
        {
            gc.removeItem(this.gameObject);
        }

    }
    void changeNumExist()
    {
        transform.FindChild("icon").GetChild(0).GetComponent<Text>().text = numExist.ToString();
    }
}
