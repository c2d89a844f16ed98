/*
 * Sets up one level button, named by its level number, against the highest open level in
 * PlayerPrefs; an unset value counts as 1.
 */
using UnityEngine;

public class btnSellectLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int levelOpen = PlayerPrefs.GetInt("level_open");
        levelOpen = (levelOpen == 0) ? 1 : levelOpen;

        if(levelOpen > int.Parse(name))
        {
            transform.FindChild("done").gameObject.SetActive(true);
            transform.FindChild("nomal").gameObject.SetActive(false);
        }else if(levelOpen == int.Parse(name))
        {
            
        }else{
            // With the collider off, OnMouseDown is never raised, so a locked level cannot be
            // picked.
            transform.GetComponent<Collider>().enabled = false;
        }

        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown()
	{
        SoundController.buttonClick();
		// The chosen level is kept in a static field before scene 3 loads.
		gameControll.this_level = int.Parse(name);

        loadingScenes.instance.loadingScene(3);
	}
}
