/*
 * Turns pointer swipes, double taps and arrow or WASD keys into movement commands on the shared
 * Modules.inputManager. InputButtonDown records where and when a press starts, InputButtonStay
 * watches the drag and sends at most one direction per press, and InputButtonUp ends the press.
 * Update measures hold time and reads the keyboard. Every command is skipped while
 * Modules.inputManager is null or Modules.lockControll is set, and every direction except backward
 * also presses the jump button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour
{
    private Vector2 startPos;
    private bool firstSwipe;
    private int pressDown = 0;
    float oldTimeTap;
    private float timeStartPress;
    private bool checkPress;
    private bool usePress;
    public float minSwipeDistY = 50f;
    public float minSwipeDistX = 50f;
    /// <summary>
    /// A reference screen size that scales the swipe thresholds to the actual screen.
    /// </summary>
    private Vector2 designResolution = new Vector2(480, 800);

    public void InputButtonDown()
    {
        // pressDown counts taps: the first stores its time, and the second clears Move if it came
        // within 0.25 seconds, then resets the count either way; for example, taps at 1.0 and 1.2
        // seconds give a double tap.
        pressDown++;
        if (pressDown <= 1)
        {
            oldTimeTap = Time.time;
        }
        else
        {
            if (Time.time - oldTimeTap <= 0.25f)
            {
                print("double tap");
                if (Modules.inputManager != null && !Modules.lockControll)
                {
                    Modules.inputManager.Move = new Vector2(0, 0);
                }
            }

            pressDown = 0;
        }

        startPos = Input.mousePosition;
        // These flags arm both swipe detection in InputButtonStay and hold timing in Update.
        firstSwipe = true;
        checkPress = true;
        timeStartPress = Time.time;
    }

    public void InputButtonUp()
    {
        firstSwipe = false;
        checkPress = false;
        // A press held long enough also cancels any half-counted double tap.
        if (usePress)
        {
            pressDown = 0;
        }
    }

    public void InputButtonStay()
    {
        // Does nothing until InputButtonDown arms a press, and nothing again once a swipe has
        // fired.
        if (!firstSwipe)
            return;

        float valueX = Mathf.Abs(Input.mousePosition.x - startPos.x);
        float valueY = Mathf.Abs(Input.mousePosition.y - startPos.y);

        if (valueX > valueY)
        {
            // The threshold scales with screen width: 50 design pixels on a 1080-pixel-wide screen
            // become 50 times 1080 / 480 = 112.5 pixels.
            if (valueX > minSwipeDistX * Screen.width / designResolution.x)
            {
                float valueIndexX = Input.mousePosition.x - startPos.x;
                if (valueIndexX > 0)
                {
                    print("swipe right");
                    // Move Character to right
                    if (Modules.inputManager != null && !Modules.lockControll)
                    {
                        Modules.inputManager.Move = new Vector2(1, 0);
                        Modules.inputManager.jumpButton.SetButtonState(true, false, true);
                    }
                }
                else if (valueIndexX < 0)
                {
                    print("swipe left");
                    // Move Character to left
                    if (Modules.inputManager != null && !Modules.lockControll)
                    {
                        Modules.inputManager.Move = new Vector2(-1, 0);
                        Modules.inputManager.jumpButton.SetButtonState(true, false, true);
                    }
                }

                firstSwipe = false;
                pressDown = 0;
            }

            // Any drag leaning to one axis cancels the hold, even below the swipe threshold; equal
            // offsets, such as no movement at all, leave it running.
            checkPress = false;
        }
        else if (valueX < valueY)
        {
            if (valueY > minSwipeDistY * Screen.height / designResolution.y)
            {
                float valueIndexY = Input.mousePosition.y - startPos.y;
                if (valueIndexY > 0)
                {
                    print("swipe up");
                    // Move Character to forward
                    if (Modules.inputManager != null && !Modules.lockControll)
                    {
                        Modules.inputManager.Move = new Vector2(0, 1);
                        Modules.inputManager.jumpButton.SetButtonState(true, false, true);
                    }
                }
                else if (valueIndexY < 0)
                {
                    print("swipe down");
                    // Move Character back
                    if (Modules.inputManager != null && !Modules.lockControll)
                    {
                        // A backward swipe only sets Move and does not press jump.
                        Modules.inputManager.Move = new Vector2(0, -1);
                    }
                }

                firstSwipe = false;
                pressDown = 0;
            }

            checkPress = false;
        }
    }

    void Update()
    {
        // usePress turns on once a press is held 0.25 seconds without leaning to either axis, and
        // turns off as soon as that stops being true.
        if (checkPress && Time.time - timeStartPress >= 0.25f)
        {
            usePress = true;
        }
        else
        {
            usePress = false;
        }

        if (usePress && !Modules.lockControll)
        {
            print("press mouse" + pressDown);
        }

        // The else-if chain handles one key per frame, checked in the order written; Escape clears
        // Move just as a double tap does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Modules.inputManager != null && !Modules.lockControll)
            {
                Modules.inputManager.Move = new Vector2(0, 0);
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            if (Modules.inputManager != null && !Modules.lockControll)
            {
                Modules.inputManager.Move = new Vector2(0, 1);
                Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            if (Modules.inputManager != null && !Modules.lockControll)
            {
                Modules.inputManager.Move = new Vector2(0, -1);
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
        {
            if (Modules.inputManager != null && !Modules.lockControll)
            {
                Modules.inputManager.Move = new Vector2(-1, 0);
                Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
        {
            if (Modules.inputManager != null && !Modules.lockControll)
            {
                Modules.inputManager.Move = new Vector2(1, 0);
                Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space only logs, and only while a hold is active.
            if (usePress && !Modules.lockControll)
            {
                print("press mouse" + pressDown);
            }
        }
    }
}
