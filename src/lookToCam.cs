/*
 * Copies main_cam's rotation every frame so this object turns with the camera. Without a camera
 * set, its rotation does not change.
 */
using UnityEngine;

public class lookToCam : MonoBehaviour {
    public GameObject main_cam;
	void Start () {
		
	}
	
	void Update () {
        rotateToMainCam();
	}
    void rotateToMainCam()
    {
        if (main_cam)
        {
            transform.rotation = main_cam.transform.rotation;
        }
    }
}
