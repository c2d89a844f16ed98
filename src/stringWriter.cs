/*
 * Builds lines of text out of sprites, with one child object per character, either as
 * SpriteRenderers in the world or as UI Images scaled to a set height. Start builds every string
 * in textShow under the first child, showText reveals the children, and OnMouseDown hides them
 * again. Each lookup list maps a character to a position, and that position picks the sprite from
 * the matching array. show is static, so all writers share it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class stringWriter : MonoBehaviour {
    /// <summary>
    /// Each list's order must match its sprite array. sprite_char runs from a to z, sprite_syntax
    /// follows the order added below, and sprite_num runs from 0 to 9.
    /// </summary>
    private List<string> charlist = new List<string>();
    private List<string> syntaxList = new List<string>();
    private List<string> list_num = new List<string>();
    public Sprite[] sprite_char;
    public Sprite[] sprite_num;
    public Sprite[] sprite_syntax;
    public GameObject txtPref;
    public GameObject numPref;
    public float txtSpace;
    public float spaceWith;
    public float spaceHeight;
    public float width;
    public string[] textShow;
    public static bool show = false;
    public bool isUi = false;
    /// <summary>
    /// The scale from sprite units to UI size, set in Start for UI text.
    /// </summary>
    private float valScaleUI = 0;
    public float textUIHigh;
    public stringWriter()
    {
        charlist.Add("a");
        charlist.Add("b");
        charlist.Add("c");
        charlist.Add("d");
        charlist.Add("e");
        charlist.Add("f");
        charlist.Add("g");
        charlist.Add("h");
        charlist.Add("i");
        charlist.Add("j");
        charlist.Add("k");
        charlist.Add("l");
        charlist.Add("m");
        charlist.Add("n");
        charlist.Add("o");
        charlist.Add("p");
        charlist.Add("q");
        charlist.Add("r");
        charlist.Add("s");
        charlist.Add("t");
        charlist.Add("u");
        charlist.Add("v");
        charlist.Add("w");
        charlist.Add("x");
        charlist.Add("y");
        charlist.Add("z");

        syntaxList.Add(".");
        syntaxList.Add(",");
        syntaxList.Add("!");
        syntaxList.Add("?");
        syntaxList.Add(":");
        syntaxList.Add("@");
        syntaxList.Add("/");

        list_num.Add("0");
        list_num.Add("1");
        list_num.Add("2");
        list_num.Add("3");
        list_num.Add("4");
        list_num.Add("5");
        list_num.Add("6");
        list_num.Add("7");
        list_num.Add("8");
        list_num.Add("9");

    }
	void Start () {
        if (!isUi)
        {
            createText();
        }
        else
        {
            // With textUIHigh 40 and a prefab sprite 0.5 units high, valScaleUI is 80, so each
            // glyph's size becomes its sprite bounds times 80.
            float spriteHigh = txtPref.GetComponent<Image>().sprite.bounds.size.y;
            valScaleUI = textUIHigh / spriteHigh;
            createTextUI();
        }
        show = false;
        // The collider stays off until showText runs, so a click does nothing while the text is
        // hidden.
        if (GetComponent<Collider2D>() != null)
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }
	
	void Update () {
        
    }
    public void showText()
    {
        // Because show is static, once any writer is showing, showText calls on other writers do
        // nothing until that text is hidden.
        if (!show)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
            show = true;
            Debug.Log(show);
            GetComponent<Collider2D>().enabled = true;
        }
        
    }
    public void OnMouseDown()
    {
        if (show)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
            show = false;
            GetComponent<Collider2D>().enabled = false;
        }
    }
    void changeShow()
    {
        show = true;
    }
    public void createText()
    {
        for (int i = 0; i < textShow.Length;i++)
        {
            // Each line is a copy of the prefab with its renderer turned off, so it serves only as
            // a parent for the glyphs.
            GameObject line = Instantiate(txtPref, transform.position, Quaternion.identity, transform.GetChild(0));
            line.GetComponent<SpriteRenderer>().enabled = false;
            char[] txt = textShow[i].ToCharArray();
            // A line's vertical offset is carried in its glyph positions, because the line itself
            // is later placed at y 0.
            Vector3 pos = new Vector3(0, -spaceHeight*i, 0);
            for (int j = 0; j < txt.Length;j++)
            {
                GameObject temp = null;
                float spaceTemp = txtSpace;
                // A space places nothing and moves the pen on by spaceWith.
                if (txt[j].ToString() != null && txt[j].ToString()!=" " && txt[j].ToString()!=string.Empty)
                {
                    temp = Instantiate(txtPref, transform.position, Quaternion.identity, line.transform);
                    temp.transform.localScale = Vector3.one;
                    // Letters are matched exactly as written here, so only lowercase letters find
                    // a sprite. A character that is in no list keeps the prefab's sprite.
                    if (charlist.Contains(txt[j].ToString()))
                    {
                        int indexSp = charlist.IndexOf(txt[j].ToString());
                        temp.GetComponent<SpriteRenderer>().sprite = sprite_char[indexSp];
                    }
                    else if (syntaxList.Contains(txt[j].ToString()))
                    {
                        int indexSp = syntaxList.IndexOf(txt[j].ToString());
                        temp.GetComponent<SpriteRenderer>().sprite = sprite_syntax[indexSp];
                    }
                    else if (list_num.Contains(txt[j].ToString()))
                    {
                        int indexSp = list_num.IndexOf(txt[j].ToString());
                        temp.GetComponent<SpriteRenderer>().sprite = sprite_num[indexSp];
                        // Digits are drawn at 1.5 scale and also get a gap before them. For a
                        // digit sprite 0.4 wide, the gap is 0.3 plus txtSpace, and the advance
                        // after it is 0.6 plus txtSpace.
                        temp.transform.localScale = Vector3.one*1.5f;
                        spaceTemp = temp.GetComponent<SpriteRenderer>().sprite.bounds.size.x * (temp.transform.localScale.x/2);
                        pos += new Vector3(spaceTemp + txtSpace, 0, 0);
                    }
                    temp.transform.localPosition = pos;
                    // The pen advances by the glyph's drawn width plus txtSpace.
                    spaceTemp = temp.GetComponent<SpriteRenderer>().sprite.bounds.size.x * temp.transform.localScale.x;
                    pos += new Vector3(spaceTemp + txtSpace, 0, 0);
                }
                else
                {
                    pos += new Vector3(spaceWith, 0, 0);
                }
            }
            // Moving the line left by half its total advance centers it on this object. For
            // example, a total of 4 places it at x -2.
            line.transform.localPosition = new Vector3(-pos.x/2, 0, 0);
        }
    }
    public void createTextUI()
    {
        for (int i = 0; i < textShow.Length; i++)
        {
            GameObject line = Instantiate(txtPref, transform.position, Quaternion.identity, transform.GetChild(0));
            line.GetComponent<Image>().enabled = false;
            // The UI version lowercases the text first, so capital letters match charlist as well.
            char[] txt = textShow[i].ToLower().ToCharArray();
            Vector3 pos = new Vector3(0, -spaceHeight * i, 0);
            for (int j = 0; j < txt.Length; j++)
            {
                GameObject temp = null;
                float spaceTemp = txtSpace;
                if (txt[j].ToString() != null && txt[j].ToString() != " " && txt[j].ToString() != string.Empty)
                {
                    temp = Instantiate(txtPref, transform.position, Quaternion.identity, line.transform);
                    temp.transform.localScale = Vector3.one;
                    if (charlist.Contains(txt[j].ToString()))
                    {
                        int indexSp = charlist.IndexOf(txt[j].ToString());
                        temp.GetComponent<Image>().sprite = sprite_char[indexSp];
                    }
                    else if (syntaxList.Contains(txt[j].ToString()))
                    {
                        int indexSp = syntaxList.IndexOf(txt[j].ToString());
                        temp.GetComponent<Image>().sprite = sprite_syntax[indexSp];
                    }
                    else if (list_num.Contains(txt[j].ToString()))
                    {
                        int indexSp = list_num.IndexOf(txt[j].ToString());
                        temp.GetComponent<Image>().sprite = sprite_num[indexSp];
                    }
                    // Glyph size comes from the sprite bounds times valScaleUI and is set as the
                    // RectTransform size. localScale stays 1, and the advance uses that width.
                    float width1 = temp.GetComponent<Image>().sprite.bounds.size.x;
                    float height1 = temp.GetComponent<Image>().sprite.bounds.size.y;
                    Debug.Log(height1);
                    width1 = valScaleUI * width1;
                    height1 = valScaleUI * height1;
                    temp.GetComponent<RectTransform>().sizeDelta = new Vector2(width1, height1);
                    temp.transform.localPosition = pos;
                    spaceTemp = width1 * temp.transform.localScale.x;
                    pos += new Vector3(spaceTemp + txtSpace, 0, 0);
                }
                else
                {
                    pos += new Vector3(spaceWith, 0, 0);
                }
            }
            line.transform.localPosition = new Vector3(-pos.x / 2, 0, 0);
        }
    }

}
