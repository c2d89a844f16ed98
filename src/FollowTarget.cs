/*
 * Rotates the camera's parent and moves the camera itself once per frame in LateUpdate. A fixed
 * order of modes applies: the end-game swing back to the start angle, then the stop on pause or no
 * targets, then joystick or return-to-start turning, then automatic turning, then the glide to a
 * viewpoint. beginMove chooses the look target and numPos and starts automatic turning. While
 * automatic turning is on, each frame returns before the glide code, so the glides only run after
 * it clears.
 */
using UnityEngine;
public class FollowTarget : MonoBehaviour
{
	public float distance=10;
	public float height=6;
	public Transform[] target;
	public Transform targetLookAt;
	[HideInInspector]
	public Camera cam;
	[HideInInspector]
	public Transform camTransform;

	public LayerMask respawnMask;
	public int numPos;
	public Transform[] posCam;
	Vector3 orgRote;
	bool roteCame;
	Vector3 offset;
	float rotX;
	float rotY;
	bool 	roteAuto;
	/// <summary>
	/// Yaw targets for automatic turning: numPos 1 turns toward -40 degrees and numPos 2 toward
	/// +40.
	/// </summary>
	Vector3 roteAuto_2=new Vector3(0,40,0);
	Vector3 roteAuto_1=new Vector3(0,-40,0);
	public float tarotX;
	bool endGame;
	void Start ()
	{
		cam=this.GetComponent<Camera>();
		camTransform=transform;
		orgRote=new Vector3(0,0,0);

		rotX = orgRote.x;
		rotY = orgRote.y;
	}

	
	void LateUpdate ()
	{

		if (endGame) {
			// This is checked before the pause test, so the swing back still runs while paused. A
			// factor of 0.1 covers a tenth of the remaining angle each frame.
			transform.parent.rotation = Quaternion.Slerp (transform.parent.rotation, Quaternion.Euler (orgRote), 0.1f);
			return;
		}

		if(target.Length==0||gameControll.pauseGame)
		{
			return;
		}

		if(!roteAuto)
		{
			if(roteCame)
			{
				float x = CnControls.CnInputManager.GetAxis("Horizontal");
				float y = CnControls.CnInputManager.GetAxis("Vertical");
				rotX -= y ;
				rotY +=  x;
				// Only the pitch is clamped; yaw can grow without limit. For example, rotX 49 with
				// a vertical input of -3 gives 52, which is clamped to 50.
				rotX = Mathf.Clamp(rotX,-4,50);
				transform.parent.eulerAngles = new Vector3(rotX, rotY, 0);
				return;
			}
			else
			{
				// Resetting these means joystick turning starts again from the start angle.
				rotX=orgRote.x;
				rotY=orgRote.y;
				Vector3 angles = Quaternion.Slerp(transform.parent.rotation,Quaternion.Euler(orgRote) , 0.1f).eulerAngles;
				// Rebuilding the rotation from its x and y angles drops any roll.
				transform.parent.rotation = Quaternion.Euler (angles.x, angles.y, 0);
			}
		}


		if(roteAuto)
		{
			if(numPos==1)
			{
				
				transform.parent.rotation=Quaternion.Slerp(transform.parent.rotation,Quaternion.Euler(roteAuto_1) , 0.05f) ;
				if(transform.parent.eulerAngles==Quaternion.Euler(roteAuto_1).eulerAngles)
				{
					roteAuto=false;
				}
			}
			else if(numPos==2)
			{
				transform.parent.rotation=Quaternion.Slerp(transform.parent.rotation,Quaternion.Euler(roteAuto_2) , 0.05f) ;
				if(transform.parent.eulerAngles==Quaternion.Euler(roteAuto_2).eulerAngles)
				{
					roteAuto=false;
				}
			}
			else if(numPos==3)
			{
				Vector3 angles = Quaternion.Slerp(transform.parent.rotation,Quaternion.Euler(orgRote) , 0.05f).eulerAngles;
				transform.parent.rotation = Quaternion.Euler (angles.x, angles.y, 0);
				// Automatic turning ends only when the angles match exactly.
				if(transform.parent.eulerAngles==orgRote)
				{
					roteAuto=false;
				}
			}
			return;
		}
		if(numPos==1)
		{
			Quaternion rotation = Quaternion.LookRotation (targetLookAt.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime);
			// Moves at 3 units per second and stops the glide on exact arrival.
			transform.position = Vector3.MoveTowards(transform.position,target[0].transform.position, Time.deltaTime*3);
			if(transform.position==target[0].position)
			{
				numPos=0;
			}
			return;
		}
		if(numPos==2)
		{
			
			Quaternion rotation = Quaternion.LookRotation (targetLookAt.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime);
			transform.position = Vector3.MoveTowards(transform.position,target[1].transform.position, Time.deltaTime*3);
			if(transform.position==target[1].position)
			{
				numPos=0;
			}
			return;
		}
		if(numPos==3)
		{
			
			transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.identity , Time.deltaTime) ;
			transform.position = Vector3.MoveTowards(transform.position,new Vector3(0,1,-6), Time.deltaTime*3);
			if(transform.position==new Vector3(0,1,-6))
			{
				transform.rotation=Quaternion.identity;
				numPos=0;
			}
			return;
		}
	}
	public void HideMask(bool shouldHide)
	{
		if (shouldHide) {
			// Clears the respawn layers from the culling mask. For example, a mask of 1100 with
			// respawn layers 0100 gives 1000; the branch below sets those bits again.
			cam.cullingMask&=~ respawnMask.value;
		}
		else{
			cam.cullingMask |= respawnMask.value;
		}

	}
	public void beginMove(Transform ob,int num)
	{
		targetLookAt = ob;
		numPos=num;
		roteAuto=true;
	}
	public void moveEnd()
	{
		// Nothing in this class sets endGame back to false.
		endGame=true;
	}
	public void rotateByHand(bool val)
	{
		roteCame = val;
	}
}
