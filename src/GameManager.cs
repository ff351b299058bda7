/*
 * Drives the player's lane-by-lane hops, the death sequences and the restart for the level, and is
 * reached by other scripts through the static instance. Touch input calls GamePlayButtonDown and
 * then GamePlay. GamePlay leaves any boat ride and snaps PlayerParent onto the 6-unit z grid, and
 * wait() then picks a target from MovingDirection and the four stop flags, which Update eases
 * toward every frame. Player reports hazards here, which switches CurrentWindowName to "GUI" to
 * freeze movement until WaitForPlayerDie shows the menu. MainEnvironment.OnRestart calls
 * OnRestart, which resets transforms, flags, score and camera before handing over to
 * Player.Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in both Awake and Start; Player, MainEnvironment and PlayButton-side scripts all go
    /// through it.
    /// </summary>
    public static GameManager instance;
    public GameObject Player;
    public GameObject PlayerParent;
    /// <summary>
    /// Target local position for PlayerParent; Update lerps toward it while SmoothMove is set, so
    /// it must be reset whenever PlayerParent is teleported.
    /// </summary>
    public Vector3 newPos;
    /// <summary>
    /// Set only in wait() and never cleared in this class, so after the first hop Update keeps
    /// easing toward newPos for the rest of the session.
    /// </summary>
    bool SmoothMove;
    float InitialPlayerZPos;
    public bool isIdle = true;
    public GameObject GUIWindow;
    /// <summary>
    /// One of "GamePlay", "WaterBoat" or "GUI"; "GUI" stops both the Update lerp and the direction
    /// handling in wait().
    /// </summary>
    public string CurrentWindowName;
    float PlayerLastZ, PlayerLastX;

    Animator PlayerAnimator;

    public float BoatEntryTime, BoatExitTime;

    public AnimationClip DuckMove;

    Vector3 PlayerExactParentTransform;

    public GameObject TouchGUI;

    /// <summary>
    /// Read by wait() as "Left", "Right", "Forward" or "Backward"; any other value produces no hop.
    /// </summary>
    public string MovingDirection;

    public bool ChangedDirectionInLastFrame = false;

    public GUIText CurrentScore;

    public GameObject Eagle;

    bool EagleFlag;

    public GameObject Shadow;

    public CameraMovement CamMov;

    /// <summary>
    /// Set and cleared by Player's collision callbacks on trees and traffic lights; each one blocks
    /// the matching hop in wait().
    /// </summary>
    public bool ForwardStop = false, BackwardStop = false, LeftStop = false, RightStop = false;

    /// <summary>
    /// Translated 6 units forward on every forward hop so it stays level with the player.
    /// </summary>
    public GameObject ObjectsToMoveStraightOnlyWidPlayer;

    float PlayerFixHeight;

    public GameObject PlayerComponent;

    /// <summary>
    /// Local z of the player's parent captured in Start; AdjustZ writes it back to undo drift.
    /// </summary>
    public float PlayerComponentZ;

    public bool StartMovingPlayerInBoat;

    public GameObject GroundExplosion;

    public GameObject Env;

    public Vector3 PositionToInstantiate, RotationToInstantiate, Scale;

    public GameObject PlayerMother;

    public GameObject GreyScreen;

    public GameObject GasLeak;

    public GameObject CrossyBelrenix;

    public float AnimSpeed = 0.15f;

    public GameObject Rocket, WaterSplash;

    public string CurrentWaterBoatFather;

    Vector3 MissileSpeed;

    /// <summary>
    /// Persisted in PlayerPrefs and cycled by OnRestart through 1, 2, 3, 0.
    /// </summary>
    int TimesPlayed = 0;

    public Vector3 RocketInitial;

    Vector3 EagleInitial;

    public bool iSTravellingWater = false;

    Vector3 SplashInitial;

    Vector3 PlayerScale;


    public bool FixedBoat = false;

    public Camera GUICamera;

    /// <summary>
    /// World position of the main camera before anything moves it; OnRestart restores it.
    /// </summary>
    Vector3 defaultCameraPos;

    void Awake()
    {
        // Captured in Awake, before any Start or restart can reparent or move the camera.
        defaultCameraPos = Camera.main.transform.position;
        instance = this;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled manager gets no scene-loaded
        // callbacks.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        StartCoroutine(OnLevelWasLoadedMy());
    }

    void Start()
    {
        // Start records the initial scale and local positions that OnRestart and GamePlay later
        // restore, so it must run before any hop or restart.
        PlayerScale = Player.transform.localScale;
        RocketInitial = Rocket.transform.localPosition;
        EagleInitial = Eagle.transform.localPosition;
        SplashInitial = new Vector3(11.53571f,-0.804008f,-0.04f);
        MissileSpeed = new Vector3((GroundExplosion.transform.position.x - (Eagle.transform.position.x + 6.0f)) / 52.8f, (GroundExplosion.transform.position.y - Eagle.transform.position.y) / 96.8f, (GroundExplosion.transform.position.z - Eagle.transform.position.z) / 52.8f);

        CamMov = Camera.main.gameObject.GetComponent<CameraMovement>();
        PlayerAnimator = Player.GetComponent<Animator>();
        instance = this;
        CurrentWindowName = "GamePlay";
        PlayerExactParentTransform = Player.transform.parent.gameObject.transform.localPosition;

        PlayerFixHeight = Player.transform.parent.transform.localPosition.y;

        PlayerComponentZ = Player.transform.parent.localPosition.z;

        // The restart runs after at least one frame, by which point MainEnvironment.Start has
        // assigned its instance and created its parts parent.
        StartCoroutine(WaitAndRestart());
    }

    IEnumerator WaitAndRestart()
    {
        yield return new WaitForSeconds(0.03f);
        MainEnvironment.instance.OnRestart();
    }

    /// <summary>
    /// Places the scene's MainEnvironment at the configured position, rotation and scale, then
    /// hides the grey screen one second later.
    /// </summary>
    IEnumerator OnLevelWasLoadedMy()
    {
        Env = FindObjectOfType<MainEnvironment>().gameObject;
        Env.transform.position = PositionToInstantiate;
        Env.transform.rotation = Quaternion.Euler(RotationToInstantiate);
        Env.transform.localScale = Scale;

        yield return new WaitForSeconds(1.0f);
        GreyScreen.gameObject.SetActive(false);
        GreyScreen.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Marks the player busy and switches the animator into its moving state for the press.
    /// </summary>
    public void GamePlayButtonDown()
    {
        isIdle = false;
        PlayerAnimator.SetBool("MoveForward", false);
	    PlayerAnimator.SetBool("Moving", true);
    }

    /// <summary>
    /// Ends a move press: records the last position when on ground, or leaves the boat when riding
    /// one, then snaps to the grid and starts the hop.
    /// </summary>
    public void GamePlay()
    {
        
        if (CurrentWindowName == "GamePlay")
        {
            PlayerLastZ = PlayerParent.transform.localPosition.z;
            PlayerLastX = PlayerParent.transform.localPosition.x;
        }
        else if (CurrentWindowName == "WaterBoat")
        {
            StartMovingPlayerInBoat = false;
            // Moves the player's parent from the boat back under PlayerParent.
            Player.transform.parent.transform.parent = PlayerParent.transform;

            // Shifts the parent by the gap between the height saved in Start and its current local
            // height, dropping it back to ground level after the ride.
            Player.transform.parent.transform.Translate(0.0f, PlayerFixHeight - Player.transform.parent.transform.localPosition.y, 0.0f);
            // Detached so the camera stops following the boat.
            Camera.main.transform.parent = null;

            CurrentWindowName = "GamePlay";
            PlayerAnimator.enabled = true;

            LeftStop = false;
            RightStop = false;

            // Sideways input while riding becomes forward, since the ground hop logic follows.
            if (MovingDirection == "Left" || MovingDirection == "Right")
            {
                MovingDirection = "Forward";
            }

        }

        AdjustZ();
        PlayerAnimator.SetBool("GetReady", false);
        PlayerAnimator.SetBool("MoveForward", true);
        // The tiny delay makes the hop start on a later frame rather than inside this call.
        StartCoroutine(wait(0.0005f));
    }

    /// <summary>
    /// Snaps PlayerParent's z to the nearest point of the grid 74.6 + 6k. Example: z 81.9 gives
    /// remainder 1.3, below 3, so it moves back to 80.6; z 84.0 gives 3.4, so it moves forward 2.6
    /// to 86.6.
    /// </summary>
    void AdjustZ()
    {
        float z;
        Vector3 playerPos = PlayerParent.transform.localPosition;
        // C# % keeps the sign of the left operand, so 6 is added once more to bring the remainder
        // for z below 74.6 into 0..6 as well.
        z = ((playerPos.z - 74.6f) % 6.0f + 6.0f) % 6.0f;
        if (z >= 3.0f)
        {
            PlayerParent.transform.localPosition += new Vector3(0.0f, 0.0f, 6.0f - z);
        }
        else
        {
            PlayerParent.transform.localPosition -= new Vector3(0.0f, 0.0f, z);
        }

        // Restores the player's parent local z captured in Start, undoing drift along z from a
        // boat ride.
        PlayerComponent.transform.localPosition = new Vector3(PlayerComponent.transform.localPosition.x, PlayerComponent.transform.localPosition.y, PlayerComponentZ);
    }

    /// <summary>
    /// Runs after the delay and turns MovingDirection into a new target: 5 units sideways or 6
    /// along z, unless the matching stop flag is set or the window is "GUI".
    /// </summary>
    IEnumerator wait(float timer)
    {
        yield return new WaitForSeconds(timer);

        isIdle = true;

        if (CurrentWindowName != "GUI")
        {
            if (MovingDirection == "Left" && !LeftStop)
            {
                newPos = new Vector3(PlayerParent.transform.localPosition.x - 5.0f, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z);
                // The camera is told to follow sideways by the same direction sign as the hop.
                CamMov.MoveSideWise(-1);
                SmoothMove = true;
            }
            else if (MovingDirection == "Right" && !RightStop)
            {
                newPos = new Vector3(PlayerParent.transform.localPosition.x + 5.0f, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z);
                CamMov.MoveSideWise(1);
                SmoothMove = true;
            }
            else if (MovingDirection == "Forward" && !ForwardStop)
            {
                Camera.main.GetComponent<CameraMovement>().StopFrontMovement = false;
                newPos = new Vector3(PlayerParent.transform.localPosition.x, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z + 6.0f);
                // Every forward hop adds to the score and drags the forward-only objects 6 units
                // along.
                ScoreManager.instance.ScoreCountPlus();
                SmoothMove = true;
                ObjectsToMoveStraightOnlyWidPlayer.transform.Translate(new Vector3(0, 0, 6.0f));
            }
            else if (MovingDirection == "Backward" && !BackwardStop)
            {
                Camera.main.GetComponent<CameraMovement>().StopFrontMovement = false;
                newPos = new Vector3(PlayerParent.transform.localPosition.x, PlayerParent.transform.localPosition.y, PlayerParent.transform.localPosition.z - 6.0f);
                // The score only drops while it is at least 2, so backing up never takes it below
                // 1; at 1 a backward hop leaves it at 1.
                if (ScoreManager.instance.ScoreCount >= 2)
                {
                    ScoreManager.instance.ScoreCount--;
                }
                SmoothMove = true;
            }

            CurrentScore.text = ScoreManager.instance.ScoreCount.ToString();

            InitialPlayerZPos = PlayerParent.transform.localPosition.z;

            yield return new WaitForSeconds(AnimSpeed);

            if (!isIdle && isIdle)
            {
                   PlayerAnimator.SetBool("Moving", false);
                   PlayerAnimator.SetBool("MoveForward", false);
            }
        }

    }


    /// <summary>
    /// Full reset for a new run, called by MainEnvironment.OnRestart after the track is rebuilt; it
    /// ends by reactivating the player and calling StartPlay.
    /// </summary>
    public void OnRestart()
    {
        if(PlayerPrefs.HasKey("TimesPlayed"))
        {
            TimesPlayed = PlayerPrefs.GetInt("TimesPlayed");
        }
        // The stored count goes 1, 2, 3 and then wraps to 0 when it reaches 4.
        TimesPlayed++;

        if(TimesPlayed == 4)
        {
            TimesPlayed = 0;
        }

        PlayerPrefs.SetInt("TimesPlayed", TimesPlayed);

        CrossyBelrenix.SetActive(true);

        ScoreManager.instance.flag = false;

        // Unparenting first makes localPosition equal the world position, matching the world
        // position captured in Awake.
        Camera.main.transform.parent = null;
        Camera.main.transform.localPosition = defaultCameraPos;

        Player.GetComponent<Animator>().enabled = true;

        Player.GetComponent<Animator>().SetBool("Alive", true);
        Player.GetComponent<Animator>().SetBool("Die", false);
        Player.GetComponent<Animator>().SetBool("DieSide", false);

        Player.GetComponent<BoxCollider>().enabled = true;
        // Rebuilds the Player, PlayerComponent, PlayerParent chain that side collisions and boat
        // rides break apart.
        Player.transform.parent = PlayerComponent.transform;

        PlayerComponent.transform.parent = PlayerParent.transform;

        PlayerParent.transform.localPosition = new Vector3(182.5634f, -256.2253f, 80.89f);

        Player.transform.parent.transform.localPosition = new Vector3(-0.1310329f, 3.868204f, -23.72272f);
        Player.transform.localPosition = new Vector3(-0.1428415f, -6.65f, -0.9902474f);

        PlayerMother.transform.GetChild(0).transform.localPosition = new Vector3(0, -1.4f, 0);

        // Without this, Update would keep easing PlayerParent back toward the previous run's
        // target.
        newPos = PlayerParent.transform.localPosition;
        CurrentWindowName = "GamePlay";

        // Re-arms Player's collision handling, which runs once per life.
        Player.GetComponent<Player>().flag = false;

        PlayerMother.gameObject.SetActive(true);

        Camera.main.GetComponent<CameraMovement>().CameraMoveForTrainDie = false;
        Camera.main.GetComponent<CameraMovement>().CameraOverlapFlag = false;

        Camera.main.GetComponent<CameraMovement>().MoveSideWiseFlag = false;
        Camera.main.GetComponent<CameraMovement>().MoveCamera = false;

        GroundExplosion.SetActive(false);

        EagleFlag = false;

        // GameObject.Find only returns an active object with this exact name.
        GameObject.Find("ObjectsToMoveStraightOnlyWidPlayer").transform.localPosition = new Vector3(182.5634f, -256.2253f, 187.4809f);
        GasLeak.SetActive(false);

        TouchGUI.GetComponent<FirstTouch>().enabled = true;
        TouchGUI.GetComponent<FirstTouch>().flag = false;
        TouchGUI.GetComponent<TouchArea>().FirstTouch = true;

        
        ScoreManager.instance.ScoreCount = 0;
        ScoreManager.instance.ResetMax();

        ForwardStop = false;
        BackwardStop = false;
        LeftStop = false;
        RightStop = false;

        GreyScreen.SetActive(true);
        GreyScreen.GetComponent<Animator>().enabled = true;

        Eagle.transform.localPosition = EagleInitial;
        Rocket.transform.localPosition = RocketInitial;

        Rocket.SetActive(true);
        WaterSplash.SetActive(false);

        FixedBoat = false;

        Player.transform.localScale = PlayerScale;

        // Restarts the eagle's acceleration from its first frame.
        FrameCount = 1;

        StartCoroutine(RestartLateJob());

        Player.SetActive(true);
        StartPlay();
    }

    /// <summary>
    /// Repeats a few resets at 0.5 s steps, in case other components moved them during the first
    /// frames of the run, then clears "Alive" after 1.5 s in total.
    /// </summary>
    IEnumerator RestartLateJob()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerMother.transform.GetChild(0).transform.localPosition = new Vector3(0, -1.4f, 0);

        yield return new WaitForSeconds(0.5f);
        Camera.main.GetComponent<CameraMovement>().MoveCamera = false;


        yield return new WaitForSeconds(0.5f);
        GreyScreen.gameObject.SetActive(false);
        GreyScreen.GetComponent<Animator>().enabled = false;

        Player.GetComponent<Animator>().SetBool("Alive", false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }

        // Lerp with t = deltaTime * 10 covers a fixed share of the remaining gap each frame, about
        // 1/6 at 60 fps, so a 6-unit hop has about 5 units left after one frame and only
        // approaches the target.
        if (SmoothMove && CurrentWindowName != "GUI")
        {
            PlayerParent.transform.localPosition = Vector3.Lerp(PlayerParent.transform.localPosition, newPos, Time.deltaTime * 10);
        }

        if(EagleFlag)
        {
            EagleInAction();
        }
    }

    public void StartPlay()
    {
        Player.GetComponent<Player>().Initialize();
    }

    /// <summary>
    /// Freezes movement and touch input, then opens the menu 1.5 s later.
    /// </summary>
    public void PlayerCollided(GameObject CollidedWith)
    {
        CurrentWindowName = "GUI";

        TouchGUI.SetActive(false);

        StartCoroutine(WaitForPlayerDie(1.5f));
    }

    public void PlayerDieForCameraOverlap()
    {
        Debug.Log("So its here");

        // Parenting to the player and zeroing the local position puts the explosion at the player;
        // restoring the parent keeps that world position.
        Transform OriginalParent = GroundExplosion.transform.parent;
        GroundExplosion.transform.parent = Player.transform;
        GroundExplosion.transform.localPosition = Vector3.zero;
        GroundExplosion.transform.parent = OriginalParent;

        Debug.Log("Explo: " + GroundExplosion.transform.position);

        Eagle.SetActive(true);
        SoundManager.instance.PlayMissileSound();
        // From here Update calls EagleInAction every frame until the hit is detected.
        EagleFlag = true;


   
    }

    /// <summary>
    /// Freezes movement and touch input but opens no menu; callers also call PlayerCollided for
    /// that.
    /// </summary>
    public void PlayerDieForBoatOverlap()
    {
        CurrentWindowName = "GUI";
        SoundManager.instance.PlayFlirtSound();

        TouchGUI.SetActive(false);
    }

    /// <summary>
    /// Grows each eagle frame so its Lerp factor rises: at 60 fps t is 0.0025 * FrameCount, 0.025
    /// at frame 10 and 0.25 at frame 100.
    /// </summary>
    int FrameCount = 1;

    void EagleInAction()
    {
        FrameCount++;
        Eagle.transform.position = Vector3.Lerp(Eagle.transform.position, Player.transform.position, Time.smoothDeltaTime * 0.15f * FrameCount);

        // Signed differences, so an eagle that has passed the player on z and y also counts as a
        // hit.
        if(Eagle.transform.position.z - Player.transform.position.z <= 2.0f)
        {
            if(Eagle.transform.position.y - Player.transform.position.y <= 2.0f)
            {
                EagleFlag = false;
                Player.SetActive(false);
                Shadow.SetActive(false);
                Eagle.SetActive(false);
                GroundExplosion.SetActive(true);
                CurrentWindowName = "GUI";
                TouchGUI.SetActive(false);

                StartCoroutine(WaitForPlayerDie(1.2f));
            }
        }
    }

    public void MissileComplete()
    {

    }

    /// <summary>
    /// Hides the eagle and shows the menu window, its camera and the menu controller after the
    /// given delay.
    /// </summary>
    IEnumerator WaitForPlayerDie(float timer)
    {
        yield return new WaitForSeconds(timer);
        Eagle.SetActive(false);
        GUIWindow.SetActive(true);
        MenuCanvasController.Instance.Start();
        GUICamera.gameObject.SetActive(true);
    }
}
