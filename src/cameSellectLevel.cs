/*
 * Aims the level-map camera at the button of the highest open level and lets the player orbit it
 * by dragging. Start places the camera, takes the rotation angles from that placement and starts
 * background track 0; LateUpdate changes only the rotation after that. buttonClick handles the
 * menu and option buttons by index.
 */
using UnityEngine;
using MiniJSON;
 

public class cameSellectLevel : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 6;
	public LayerMask respawnMask;
	[HideInInspector]
	public Camera cam;
	[HideInInspector]
	public Transform camTransform;

	public int numPos;


    private Vector3 orgRote;
    bool roteCame;
    bool endGame;
	// Use this for initialization
	void Start () {
        int levelOpen = PlayerPrefs.GetInt("level_open");
        levelOpen = (levelOpen == 0) ? 1 : levelOpen;

        // Level buttons are children of list_btn, named by their level number.
        target = GameObject.Find("list_btn").transform.FindChild(levelOpen.ToString());
        begin();

        orgRote = transform.eulerAngles;
        rotX = orgRote.x;
        rotY = orgRote.y;

        SoundController.playBground(0);
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
        if(Input.GetMouseButton(0))
        {
            float mouseX = CnControls.CnInputManager.GetAxis("Horizontal");
            float mouseY = CnControls.CnInputManager.GetAxis("Vertical");

            // Vertical drag tilts and horizontal drag turns; tilt stays between -4 and 50 degrees,
            // and turning has no limit.
            rotX -= mouseY;
            rotY += mouseX;
            rotX = Mathf.Clamp(rotX, -4, 50);

            transform.eulerAngles = new Vector3(rotX,rotY,0);
        }

	}

    Vector3 offset;
    public float tarotX;
    Vector3 roteAuto_2 = new Vector3(-2f,40,0);
    Vector3 roteAuto_1 = new Vector3(-2f,-40,0);
    float rotX;
    float rotY;
    bool roteAuto;
	void begin()
	{
		if(!target)
			return;

        // Puts the camera behind the target along its current heading, raised by height, and turns
        // it to look at the target. It then pulls back along the view line so the straight
        // distance is exactly distance. With 10 and 6, the camera ends about 5.1 up and 8.6 back.
        Quaternion rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        Vector3 position = target.position;
        position -= rotation * Vector3.forward * Mathf.Abs(distance);
        position.y = target.position.y + Mathf.Abs(height);

        transform.position = position;
        transform.LookAt(target);

        transform.position = target.position - transform.forward * Mathf.Abs(distance);
	}

    public GameObject optionBoard;
    public void buttonClick(int num)
    {
        // Indexes 1 and 4 both load scene 1, while 0 and 5 open and close the options board.
        if(num == 0)
        {
            showOption(true);
        }else if(num == 1)
        {
            loadingScenes.instance.loadingScene(1);
        }else if(num == 2)
        {
            Application.OpenURL("");
        }else if(num == 3)
        {
            Application.OpenURL("");
        }else if(num == 4)
        {
            loadingScenes.instance.loadingScene(1);
        }else if(num == 5)
        {
            showOption(false);
        }

        if(num == 6)
        {
            // The sound controller returns the new setting; child 2 of the button shows when it is
            // true and child 1 when it is false.
            bool action = SoundController.musicButtonClick();
            optionBoard.transform.FindChild("btnMusic").FindChild("1").gameObject.SetActive(!action);
            optionBoard.transform.FindChild("btnMusic").FindChild("2").gameObject.SetActive(action);
        }else if(num == 7)
        {
            bool action = SoundController.effectButtonClick();
            optionBoard.transform.FindChild("btnSound").FindChild("1").gameObject.SetActive(!action);
            optionBoard.transform.FindChild("btnSound").FindChild("2").gameObject.SetActive(action);
        }
    }

    void showOption(bool val)
    {
        optionBoard.SetActive(val);
    }
}
