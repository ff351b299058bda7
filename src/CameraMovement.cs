/*
 * Moves the game camera each LateUpdate so it follows the Player object forward along z and keeps
 * a set x offset from it. It speeds up when the gap grows past the gap measured in Start. Other
 * code steers it through public flags: MoveCamera turns following on, MoveSideWise starts a
 * one-off sideways slide, and CameraMoveForTrainDie starts a short pan to the left.
 * CameraOverlapFlag is set here when the player gets too close; the camera then pulls back and
 * reports a death to GameManager. When following is off, a slower z-follow runs only while
 * GameManager's window is "WaterBoat" and the boat is not fixed.
 */
using UnityEngine;



public class CameraMovement : MonoBehaviour
{
	
	private void Start()
	{
		this.InitialSpeed = 0.375f;
		this.TargetX = base.transform.position.x;
		this.CurrentSpeed = this.InitialSpeed;
		// The z gap at start. Any later gap larger than this raises the follow speed in
		// proportion.
		this.MaxDis = this.Player.transform.position.z - base.transform.position.z;
		// The x offset that following keeps from the player, set 2 units smaller than the starting
		// offset.
		this.InitialXBetweenCameraAndPlayer = base.transform.position.x - this.Player.transform.position.x - 2f;
		Debug.Log("InitialX: " + this.InitialXBetweenCameraAndPlayer);
		this.xDiff = Mathf.Abs(this.Player.transform.root.position.x - base.transform.position.x);
	}



	private void LateUpdate()
	{
		// Once the overlap check below sets this flag, this branch replaces all following and only
		// eases the camera toward TargetCamOverlap.
		if (this.CameraOverlapFlag)
		{
			base.transform.position = Vector3.Lerp(base.transform.position, this.TargetCamOverlap, Time.smoothDeltaTime * 2f);
		}
		else if (this.MoveCamera)
		{
			float distanceToPlayer = this.Player.transform.position.z - base.transform.position.z;
			if (distanceToPlayer > this.MaxDis)
			{
				// Example: with MaxDis 40 and a gap of 60, the speed is 0.375 * 1.5 * 4.75, about
				// 2.67, roughly seven times the base speed.
				this.CurrentSpeed = this.InitialSpeed * (distanceToPlayer / this.MaxDis) * 4.75f;
			}
			else
			{
				this.CurrentSpeed = this.InitialSpeed;
			}
			if (this.MoveSideWiseFlag)
			{
				base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(this.TargetX, base.transform.position.y, base.transform.position.z), Time.smoothDeltaTime * 1.25f);
				// A lerp only approaches TargetX and never reaches it exactly, so the slide ends
				// once it is within 5 units. Ending it also turns forward following back on.
				if (Mathf.Abs(base.transform.position.x - this.TargetX) <= 5f)
				{
					this.MoveSideWiseFlag = false;
					this.StopFrontMovement = false;
					Debug.Log("OKBoss");
				}
			}
			if (!this.StopFrontMovement)
			{
				base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(base.transform.position.x, base.transform.position.y, this.Player.transform.position.z), Time.smoothDeltaTime * 0.11f * this.CurrentSpeed);
				base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(this.Player.transform.position.x + this.InitialXBetweenCameraAndPlayer, base.transform.position.y, base.transform.position.z), Time.smoothDeltaTime * 0.51f * this.CurrentSpeed);
				// If x is still more than 0.5 off the wanted offset after the slow pull, this adds
				// a full-rate pull.
				if (Mathf.Abs(base.transform.position.x - this.Player.transform.position.x - this.InitialXBetweenCameraAndPlayer) > 0.5f)
				{
					base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(this.Player.transform.position.x + this.InitialXBetweenCameraAndPlayer, base.transform.position.y, base.transform.position.z), Time.smoothDeltaTime * this.CurrentSpeed);
				}
			}
			if (Mathf.Abs(base.transform.position.x - this.Player.transform.position.x) >= 25f)
			{
				this.CurrentSpeed *= 5f;
			}
			else
			{
				this.CurrentSpeed = this.InitialSpeed;
			}
			// Portrait screens trigger at a gap under 30 and landscape screens at a gap under 32.
			// Setting the window to "GUI" stops this check from firing again.
			if (this.Player.transform.position.z - base.transform.position.z < 32f && GameManager.instance.CurrentWindowName != "GUI")
			{
				if (Screen.height > Screen.width)
				{
					if (this.Player.transform.position.z - base.transform.position.z < 30f && GameManager.instance.CurrentWindowName != "GUI")
					{
						Debug.Log("ThisBlock");
						this.CameraOverlapFlag = true;
						// The pull-back target is 10 units behind the camera along z.
						this.TargetCamOverlap = base.transform.localPosition - Vector3.forward * 10f;
						GameManager.instance.PlayerDieForCameraOverlap();
						GameManager.instance.CurrentWindowName = "GUI";
						this.MoveCamera = false;
					}
				}
				else
				{
					Debug.Log("ThisBlock1");
					this.CameraOverlapFlag = true;
					this.TargetCamOverlap = base.transform.localPosition - Vector3.forward * 10f;
					GameManager.instance.PlayerDieForCameraOverlap();
					GameManager.instance.CurrentWindowName = "GUI";
					this.MoveCamera = false;
				}
			}
		}
		else if (GameManager.instance.CurrentWindowName == "WaterBoat" && !GameManager.instance.FixedBoat)
		{
			Debug.Log("Miejsce 3");
			base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(base.transform.position.x, base.transform.position.y, this.Player.transform.position.z), Time.smoothDeltaTime * 0.1f * this.InitialSpeed);
		}
		if (this.CameraMoveForTrainDie)
		{
			this.MoveCamera = false;
			// The target is rebuilt from the current position every frame, so the camera moves
			// left by dt * speed each frame for 40 frames. At 60 fps with speed 275, that is about
			// 4.6 units per frame.
			base.transform.position = Vector3.MoveTowards(base.transform.position, base.transform.position + Vector3.left * 20f, Time.smoothDeltaTime * this.CameraMoveForTrainDieSpeed);
			this.frameCount++;
			if (this.frameCount >= 40)
			{
				this.CameraMoveForTrainDie = false;
				this.frameCount = 0;
			}
		}
	}

	public void MoveSideWise(int factor)
	{
		this.MoveSideWiseFlag = true;
		this.SideFactor = factor;
		// Example: factor -1 at x = 100 gives TargetX 91.1.
		this.TargetX = base.transform.position.x + 8.9f * this.SideFactor;
	}

	private void OnApplicationPause()
	{
		// Sets every camera in BothCameras to a field of view of 10 when the app pauses or its
		// focus changes.
		foreach (Camera camera in this.BothCameras)
		{
			camera.fieldOfView = 10f;
		}
	}

	private void OnApplicationFocus()
	{
		foreach (Camera camera in this.BothCameras)
		{
			camera.fieldOfView = 10f;
		}
	}

    public CameraMovement() {
        this.SideSpeed = 2.2f;
        this.CheckingTime = 0.5f;
        // The value set in the inspector for the public CameraMoveForTrainDieSpeed replaces this
        // default when the component loads.
        this.CameraMoveForTrainDieSpeed = 275f;
    }

	public GUITexture OpenTouch;
	public Transform MainPlayer;
	private float MaxDis;
	private float InitialSpeed;
	private float CurrentSpeed;
	public GameObject Player;
	public bool MoveCamera;
	public bool MoveSideWiseFlag;
	private int SideFactor;
	public float TargetX;
	public bool CameraMoveForTrainDie;
	public Camera[] BothCameras;
	private float SideSpeed;
	private bool FirstChecker;
	private float InitialXBetweenCameraAndPlayer;
	private float CheckingTime;
	private int frameCount;
	public float CameraMoveForTrainDieSpeed;
	public bool StopFrontMovement;
	public bool CameraOverlapFlag;
	public GameObject GroundExplosion;
	private Vector3 TargetCamOverlap;
	private float xDiff;
}
