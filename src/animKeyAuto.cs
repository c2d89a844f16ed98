/*
 * Passes calls on to the characterControll of the parent object, and stopSlowMotion puts
 * Time.timeScale back to 1.
 */
using UnityEngine;

public class animKeyAuto : MonoBehaviour {

    public void animAttackExit()
    {
        transform.parent.GetComponent<characterControll>().animAttackOver();
    }
    public void startSlowMotion()
    {
         transform.parent.GetComponent<characterControll>().attackMiddle();
        
    }
    public void stopSlowMotion()
    {
        Time.timeScale = 1.0f;
    }
}
