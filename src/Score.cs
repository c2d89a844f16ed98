/*
 * Shows a score of up to three digits as digit sprites on child objects. The sprite for each digit
 * is picked from listSprite by its value, and the active digits are spaced one unit apart around
 * the centre. The first score comes from the parent's name. Every change is redrawn through
 * changeSprite. Each frame the object turns to face along the line from the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour 
{
    public int score;
    /// <summary>
    /// Indexed by digit value, so entry 0 must be the sprite for 0, up to entry 9 for 9.
    /// </summary>
    public Sprite[] listSprite;

    public GameObject num1;
    public GameObject num2;
    public GameObject num3;
    public Transform mainCam;
    float dis = 1f;

    void Start ()
    {
        // The parent must be named with a plain integer, or int.Parse throws and the score is
        // never drawn.
        score = int.Parse(transform.parent.name);
        changeSprite();
    }

    void Update ()
    {
        if (mainCam)
        {
            transform.rotation = Quaternion.LookRotation (transform.position - mainCam.transform.position);
        }
    }

    public void updateScore(int num, bool val)
    {
        // The total is floored at zero: a score of 3 updated by -5 becomes 0, not -2.
        score += num;
        if (score < 0)
            score = 0;
        changeSprite();
    }

    public void changeSprite()
    {
        // Upper digits are hidden first, so a score that drops to fewer digits leaves no old digit
        // showing.
        num2.SetActive(false);
        num3.SetActive(false);
        if (score < 0)
        {
            score = 0;
        }
        else if (score < 10) 
        {
            int n1 = score;
            num1.GetComponent<SpriteRenderer>().sprite = listSprite[n1];
            num1.transform.localPosition = Vector3.zero;
        } 
        else if (score < 100)
        {
            // For 47, n2 is 4 and n1 is 7, so num1 shows 4 at x -0.5 and num2 shows 7 at x 0.5.
            int n2 = score / 10;
            int n1 = score - 10 * n2;
            num2.SetActive(true);
            num1.GetComponent<SpriteRenderer>().sprite = listSprite[n2];
            num2.GetComponent<SpriteRenderer>().sprite = listSprite[n1];
            num1.transform.localPosition = new Vector3(-0.5f,0,0);
            num2.transform.localPosition = new Vector3(0.5f,0,0);
        }
        else if (score < 1000)
        {
            // For 305, n3 is 3, n2 is 0 and n1 is 5, drawn left to right on num1, num2 and num3.
            int n3 = score / 100;
            int n2 = (score % 100)/10;
            int n1 = (score % 100) % 10;
            num2.SetActive(true);
            num3.SetActive(true);
            num1.GetComponent<SpriteRenderer>().sprite = listSprite[n3];
            num2.GetComponent<SpriteRenderer>().sprite = listSprite[n2];
            num3.GetComponent<SpriteRenderer>().sprite = listSprite[n1];
            num1.transform.localPosition = new Vector3(-1f,0,0);
            num2.transform.localPosition = new Vector3(0,0,0);
            num3.transform.localPosition = new Vector3(1,0,0);
        }
    }

    /// <summary>
    /// Fills a caller's two-digit display and pads single digits with a leading zero: 7 shows as 0
    /// and 7, and 42 as 4 and 2.
    /// </summary>
    public void changeSpriteGameObject(GameObject num_1, GameObject num_2, int val)
    {
        if (val < 0)
        {
            val = 0;
        }
        else if (val < 10) 
        {
            int n1 = val;
            num_1.GetComponent<SpriteRenderer>().sprite = listSprite[0];
            num_2.GetComponent<SpriteRenderer>().sprite = listSprite[n1];
        } 
        else if (val < 100)
        {
            int n2 = val / 10;
            int n1 = val - 10 * n2;
            num_1.SetActive(true);
            num_1.GetComponent<SpriteRenderer>().sprite = listSprite[n2];
            num_2.GetComponent<SpriteRenderer>().sprite = listSprite[n1];
        }
    }
}
