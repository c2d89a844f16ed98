/*
 * Runs simple fade, move and show-for-a-while effects as coroutines on one shared instance. The
 * static methods forward to that instance, so a myItween must have run Start in the scene before
 * any of them is called. Each call starts its own coroutine and nothing cancels an earlier one, so
 * two tweens on the same object run at the same time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class myItween : MonoBehaviour {
    private static myItween instance;
    List<GameObject> obj = new List<GameObject>();
    private List<Vector3> pos_move = new List<Vector3>();
    private List<bool> moveObject = new List<bool>();
    void Start () {
        if(instance!=null && instance!=this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
	}

	void Update () {
		
	}

    IEnumerator startOb()
    {
        fadeTo(this.gameObject, 1, 2, true);
        yield return new WaitForSeconds(3);
        fadeTo(this.gameObject, 0, 2, true);
        yield return new WaitForSeconds(3);

        StartCoroutine(startOb());
    }

    /// <summary>
    /// val is the target alpha. With nochild false, the fade also runs on every child, all the way
    /// down the hierarchy.
    /// </summary>
    public static void fadeTo(GameObject ob, float val, float times, bool nochild = true)
    {
        instance.fadeTo_1( ob,  val,  times,  nochild);
    }

    public static void moveTo(GameObject ob, Vector3 pos, float times)
    {
        instance.moveTo_1( ob,  pos,  times);
    }
    public static void showInTime(GameObject ob, float times, bool val)
    {
        instance.showInTime_1(ob, times,val);
    }

    public static void moveToUI(GameObject ob, Vector3 pos, float times)
    {
        instance.moveTo_2( ob, pos, times);
    }

    void fadeTo_1(GameObject ob, float val, float times, bool nochild = true)
    {
        StartCoroutine(fadeTo1(ob, val, times, nochild));
    }

    IEnumerator fadeTo1(GameObject ob, float val, float times, bool nochild=true)
    {
        if (!nochild)
        {
            foreach (Transform child in ob.transform)
            {
                fadeTo(child.gameObject, val, times, nochild);
            }
        }

        // Only objects with a SpriteRenderer fade. Each step writes the RGB as 1, 1, 1, so only
        // the alpha carries over from the old color.
        if (ob != null && ob.GetComponent<SpriteRenderer>() != null)
        {
            if (val == 0)
            {
                float color = ob.GetComponent<SpriteRenderer>().color.a;
                float ori = color;
                // Fading out takes 30 steps of ori/30 each, with times/30 seconds between steps.
                // With times 2, each step waits about 0.067 seconds.
                int maxLoop = 30;
                for (int i = 0; i < maxLoop; i++)
                {
                    color -= (ori / maxLoop);
                    color = color < 0 ? 0 : color;
                    
                    ob.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, color);
                    yield return new WaitForSeconds(times / maxLoop);
                }
            }
            else
            {
                // Fading in always starts from alpha 0 and rises by val/30 per step, capped at 1.
                ob.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                float color = 0;
                int maxLoop = 30;
                for (int i = 0; i < maxLoop; i++)
                {
                    color += (val / maxLoop);
                    color = color > 1 ? 1 : color;
                    ob.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, color);
                    yield return new WaitForSeconds(times / maxLoop);
                }
            }
        }

    }

    void moveTo_1(GameObject ob, Vector3 pos, float times)
    {
        StartCoroutine( moveTo1(ob, pos, times));
    }
    void moveTo_2(GameObject ob, Vector3 pos, float times)
    {
        StartCoroutine(moveTo2(ob, pos, times));
    }
    IEnumerator moveTo1(GameObject ob, Vector3 pos, float times)
    {
        
        // moveTo1 works in world space with 0.1-second steps. With times 1, it makes 10 steps,
        // each covering one tenth of the distance.
        Vector3 dir = pos - ob.transform.position;
        float loopVal = 0.1f;
        float numLoop = Mathf.Ceil(times / loopVal);
        float dist = Vector3.Distance(pos, ob.transform.position);
        Debug.Log(dist);
        for (float i = 0; i <numLoop; i++)
        {
            ob.transform.position += dir.normalized * (dist / numLoop);
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator moveTo2(GameObject ob, Vector3 pos, float times)
    {

        // moveTo2 does the same in localPosition, which suits UI objects, with 0.01-second steps.
        // Each step still lasts at least one frame, so the move can take longer than times.
        Vector3 dir = pos - ob.transform.localPosition;
        float loopVal = 0.01f;
        float numLoop = Mathf.Ceil(times / loopVal);
        float dist = Vector3.Distance(pos, ob.transform.localPosition);
        for (float i = 0; i < numLoop; i++)
        {
            ob.transform.localPosition += dir.normalized * (dist / numLoop);
            yield return new WaitForSeconds(loopVal);
        }
    }

    void showInTime_1(GameObject ob, float times, bool val)
    {
        StartCoroutine(showInTime1(ob,times,val));
    }
    IEnumerator showInTime1(GameObject ob, float times, bool val)
    {
        // The object takes state val for times seconds and then flips to the opposite state.
        ob.SetActive(val);
        yield return new WaitForSeconds(times);
        ob.SetActive(!val);
    }
}
