/*
 * Drives one letter tile that holds a character and an optional bonus item. The tile flies to a
 * target, and on arrival it either passes its data to gameControll to build a chosen copy or gives
 * way to its target. Chosen tiles can also slide within their row, and each slide ends by asking
 * gameControll to check the chosen word. Movement only advances while gameControll.pauseGame is
 * false, and the reduce flag halves the speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class boxControll : MonoBehaviour {
	gameControll gc;

    public string this_char;

	Vector3 ori_Pos;
	public bool flying;
	public bool moving;
	public Transform tar_pos;
	public bool isChoosen;
	public Vector3 posMove;
    public bool hidden;

    public GameObject this_text;
    
    public GameObject main_bg;

    public gameControll.typeItem type_item;
    public float itemValue;
    public bool itemDrink;

    public Sprite[] bgSprite;

	bool reduceSpeed;

    float speed = 10f;
	// Use this for initialization
	void Start () 
	{
		// Only tiles on the board record a home position; chosen tiles never return to one.
		if(!isChoosen)
		{
			ori_Pos = transform.position;

		}
		
		gc = GameObject.Find("GC").GetComponent<gameControll>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(!gameControll.pauseGame)
        {
		    if(flying)
		    {
                float sp = speed;
                if(reduceSpeed)
                {
                    sp = speed/ 2;
                }
			    transform.position = Vector3.MoveTowards(transform.position,tar_pos.transform.position,Time.deltaTime * sp);

			    // Arrival counts within 0.1 units, so the flight ends even if the last step stops
			    // just short of the target.
			    if(Vector3.Distance(transform.position, tar_pos.transform.position) <= 0.1f)
			    {
				    flying = false;
				    if(!isChoosen)
				    {
					    // The board tile snaps home and hides. The chosen copy is built from its
					    // letter, its item and the number in its name, so the name must be an
					    // integer.
					    transform.position = ori_Pos;
					    gc.createBoxChoose(this_char, int.Parse(name), type_item, itemValue, transform.FindChild("item").GetComponent<Image>().sprite);
					    showThis(false);
				    }else{
					
					    // A chosen tile that has flown back shows its target and destroys itself.
					    tar_pos.gameObject.SetActive(true);
					    Destroy(gameObject);
				    }
			    }
		    }

		    if(moving)
		    {
                float sp = speed;
                if(reduceSpeed)
                {
                    sp = speed/ 2;
                }
			    if(isChoosen)
			    {
				    // Row slides use local position at 30 times the speed: 300 units per second,
				    // or 150 when reduced.
				    transform.localPosition = Vector3.MoveTowards(transform.localPosition,posMove,Time.deltaTime * sp * 30);
				    if(Vector3.Distance(transform.localPosition, posMove) <= 0.1f)
				    {
					    moving = false;
					    transform.localPosition = posMove;
					    gc.checkWordChooseValid();
				    }
			    }
		    }
        }
	}

	public void resetPos()
	{
		moving = false;
		flying = false;
		transform.position = ori_Pos;
	}

	public void changeValue(string val = "")
	{
		this_char = val;
        this_text.GetComponent<Text>().text = val.ToUpper();
	}

    public void beginFly(bool reduSpeed = false)
    {
        flying = true;
        reduceSpeed = reduSpeed;
    }

    public void beginMoving(bool reduSpeed = false)
    {
        moving = true;
        reduceSpeed = reduSpeed;
    }

    public void showThis(bool val)
    {
        hidden = !val;
        gameObject.SetActive(val);
    }

    public void changeBgSprite(Sprite sp)
    {
        main_bg.GetComponent<Image>().sprite = sp;
    }

    /// <summary>
    /// 0:nomal
    /// 1:special
    /// </summary>
    /// <param name="num">Number.</param>
    public void changeBgSprite(int num)
    {
        main_bg.GetComponent<Image>().sprite = bgSprite[num];
    }

    public void changeTypeItem(gameControll.typeItem typeI, Sprite sp ,float val)
    {
        type_item = typeI;
        itemValue = val;

        transform.FindChild("item").GetComponent<Image>().sprite = sp;
        // Sizes the item image to a width of 40 and keeps the sprite's aspect: bounds of 2 by 3
        // give ws 20 and a size of 40 by 60.
        float s1 = transform.FindChild("item").GetComponent<Image>().sprite.bounds.size.x;
        float s2 = transform.FindChild("item").GetComponent<Image>().sprite.bounds.size.y;
        float ws = 40/s1;
        transform.FindChild("item").GetComponent<RectTransform>().sizeDelta = new Vector2(40,s2*ws);
        transform.FindChild("item").gameObject.SetActive(true);
    }

    public void clearTypeItem()
    {
        type_item = gameControll.typeItem.none;
        itemValue = 0;
        transform.FindChild("item").gameObject.SetActive(false);
    }
}
