/*
 * Loads a scene by build index in the background and shows this object's children as a loading
 * screen with a percent readout, then hides them again. The first instance to run Start becomes
 * the static instance that other scripts call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadingScenes : MonoBehaviour {
    private AsyncOperation loading;
    private int nextScene;
    public Text loadingNum;
    public static loadingScenes instance;
    void Start () {
		if(instance==null)
        {
            instance = this;
        }
        // The loading screen stays hidden until a load starts.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
    
    public static loadingScenes getIntance()
    {
        return instance;
    }
    public void loadingScene(int num)
    {
        GoogleMobileAdsDemoScript.onClick();
        if (instance==null)
        {
            return;
        }
        else
        {
            // A negative num reloads the scene that is currently active.
            nextScene = num > -1 ? num : SceneManager.GetActiveScene().buildIndex;
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
            StartCoroutine(loadingScene());
        }
        
    }
    IEnumerator loadingScene()
    {
       loading= SceneManager.LoadSceneAsync(nextScene);
        while (!loading.isDone)
        {
            float progress = loading.progress;
            // progress runs from 0 to 1, so a progress of 0.45 is shown as 45%.
            int progressPercent = (int)(progress*100);
            loadingNum.text = (progressPercent).ToString()+"%";
            yield return null;
        }
        foreach (Transform trn in transform)
        {
            trn.gameObject.SetActive(false);
        }
    }
}
