/*
 * Touch and arrow-key input for the character-select screen, passed on to the Intro component.
 * Update runs whatever updateAction holds: a no-op until EnableUserInput switches it to
 * UpdateUpdate. Each frame with exactly one touch, that touch is normalized and sent to the
 * handler for its phase, then to gestureAction. A short touch that ends near where it began sets
 * gestureAction to OnTap, which selects a side and resets itself to a no-op. DisableUserInput
 * turns polling off again.
 */
using System;
using UnityEngine;

[Serializable]
public class GetUserInputIntro : MonoBehaviour
{
    private Intro intro;
    private Vector2 lastTouchBegan;
    private float lastTimeBegan;
    private Vector2 draggingTouch;
    private bool iAmDragging;
    private float screenAspect;
    private float tapDeadZone;
    private float tapTreshold;
    private float tapTimehold;
    private float stationaryTimehold;
    private float dragTreshold;
    private Boo.Lang.ICallable updateAction;
    private Boo.Lang.ICallable[] touchActions;
    private Boo.Lang.ICallable gestureAction;

    public GetUserInputIntro() 
    {
        // Thresholds are in normalized units, where the screen height spans 2. tapTreshold is a
        // squared distance, so a tap may move less than 0.05.
        tapDeadZone = 0.001f;
        tapTreshold = 0.0025f;
        tapTimehold = 0.5f;
        stationaryTimehold = 1f;
        dragTreshold = 0.16f;
        // Indexed by the integer value of TouchPhase: Began, Moved, Stationary, Ended and
        // Canceled. Canceled is handled as Ended.
        touchActions = new Boo.Lang.ICallable[] { new TouchHandler(OnTouchesBegan), new TouchHandler(OnTouchesMoved), new TouchHandler(OnTouchesStationary), new TouchHandler(OnTouchesEnded), new TouchHandler(OnTouchesEnded) };
        gestureAction = new VoidAction(NOP);
    }

    public virtual void NOP()
    {
    }

    public virtual Vector2 NormalizeTouch(Vector2 input)
    {
        // Maps x to -aspect..aspect and y to -1..1, with 0 at the screen centre. Example at
        // 1920x1080: x=960 gives 960/1080*2 - 1.78, which is 0.
        return new Vector2(input.x / Screen.height * 2 - screenAspect, input.y / Screen.height * 2 - 1);
    }

    public virtual void Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        screenAspect = screenWidth / screenHeight;
        // The scene must contain an object named "GamePlay Intro" with an Intro component.
        intro = GameObject.Find("GamePlay Intro").GetComponent<Intro>();
        updateAction = new VoidAction(NOP);
    }

    public virtual void Update()
    {
        updateAction.Call(new object[0]);
    }

    public virtual void UpdateUpdate()
    {
        Touch touch = default(Touch);
        Vector2 normalTouch = default(Vector2);
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            int phase = (int)touch.phase;
            normalTouch = NormalizeTouch(touch.position);
            // The phase handler runs before gestureAction, so OnTap set by OnTouchesEnded runs in
            // this same frame with the same position.
            touchActions[phase].Call(new object[] { normalTouch });
            gestureAction.Call(new object[] { normalTouch });
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            intro.SelectMaduro();
        if (Input.GetKeyDown(KeyCode.RightArrow))
            intro.SelectUribe();
    }

    public virtual void EnableUserInput()
    {
        updateAction = new VoidAction(UpdateUpdate);
    }

    public virtual void DisableUserInput()
    {
        updateAction = new VoidAction(NOP);
        ForceEndTouch();
    }

    public virtual void OnTouchesBegan(Vector2 touch)
    {
        lastTouchBegan = touch;
        iAmDragging = false;
        lastTimeBegan = Time.time;
    }

    public virtual void OnTouchesMoved(Vector2 touch)
    {
        draggingTouch = touch;
        iAmDragging = true;
    }

    public virtual void OnTouchesStationary(Vector2 touch)
    {
        // Holding on the right half highlights Uribe and holding on the left highlights Maduro.
        // Positions within 0.001 of centre are ignored.
        if (touch.x > tapDeadZone)
            intro.SUribe();
        else if (touch.x < -tapDeadZone)
            intro.SMaduro();
    }

    public virtual void OnTouchesEnded(Vector2 touch)
    {
        Vector2 deltaTouch = lastTouchBegan - touch;
        iAmDragging = false;
        // Example: a touch begins at (0.30, 0) and ends at (0.33, 0.02). The squared distance is
        // 0.0013, which is below 0.0025, so it counts as a tap.
        if (deltaTouch.SqrMagnitude() < tapTreshold)
        {
            gestureAction = new TouchHandler(OnTap);
            lastTouchBegan = Vector2.zero;
        }
        else
            OnDragEnded(deltaTouch);
    }

    public virtual void ForceEndTouch()
    {
        // Only a touch that has moved is replayed as ended, using its last dragged position.
        if (iAmDragging)
            OnTouchesEnded(draggingTouch);
    }

    public virtual void OnTap(Vector2 touch)
    {
        if (touch.x > tapDeadZone)
            intro.SelectUribe();
        else if (touch.x < -tapDeadZone)
            intro.SelectMaduro();
        // Resets gestureAction after one use, so each qualifying touch makes at most one
        // selection.
        gestureAction = new VoidAction(NOP);
    }

    public virtual void OnDragEnded(Vector2 deltaTouch)
    {
    }

    public virtual void Main()
    {
    }
}
