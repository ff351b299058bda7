using UnityEngine;

/// <summary>
/// Reads taps and swipes on the touch object: a press readies the step, the release takes it in
/// the direction of the drag. A tap or an upward swipe goes forward.
/// </summary>
public class TouchArea : MonoBehaviour
{
    // Cleared by the first touch of a run, which starts the camera following; OnRestart sets it.
    public bool FirstTouch = true;

    // A drag shorter than Screen.width / fullSwipeChange counts as a tap.
    [SerializeField]
    private int fullSwipeChange = 10;

    Vector3 mouseStart;
    bool mouseDown;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseStart = Input.mousePosition;
            mouseDown = true;
            if (FirstTouch)
            {
                FirstTouch = false;
                Camera.main.GetComponent<CameraMovement>().MoveCamera = true;
            }
            GameManager.instance.GamePlayButtonDown();
        }
        else if (Input.GetMouseButtonUp(0) && mouseDown)
        {
            mouseDown = false;
            Vector2 delt = Input.mousePosition - mouseStart;
            int changeUnit = Screen.width / fullSwipeChange;

            if (Mathf.Abs(delt.x) >= changeUnit && Mathf.Abs(delt.x) > Mathf.Abs(delt.y))
            {
                GameManager.instance.MovingDirection = delt.x < 0 ? "Left" : "Right";
            }
            else if (delt.y <= -changeUnit)
            {
                GameManager.instance.MovingDirection = "Backward";
            }
            else
            {
                GameManager.instance.MovingDirection = "Forward";
            }
            GameManager.instance.GamePlay();
        }
    }
}
