/*
 * Turns a single touch and the arrow and Escape keys into commands for BrutalidadArtificial and
 * pause requests to GamePlay. Each frame Update runs updateAction, which is UpdateUpdate while
 * input is enabled and NOP after DisableUserInput. A touch is normalized, routed by its phase to a
 * handler, then passed to gestureAction, which holds OnTap for one call after a quick tap. Holding
 * sends GUp or GDown, and a long vertical swipe toggles pause.
 */
using UnityEngine;

[System.Serializable]
public class GetUserInput : MonoBehaviour
{
    private GamePlay gamePlay;
    private BrutalidadArtificial brutalidad;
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
    private System.Action updateAction;
    private System.Action<Vector2>[] touchActions;
    private System.Action<Vector2> gestureAction;
    public GetUserInput()
    {
        tapDeadZone = 0.001f;
        tapTreshold = 0.0025f;
        tapTimehold = 0.5f;
        stationaryTimehold = 1;
        dragTreshold = 0.76f;
        // Indexed by TouchPhase (Began, Moved, Stationary, Ended, Canceled), so a cancelled touch
        // is handled as an ended one.
        touchActions = new System.Action<Vector2>[]{OnTouchesBegan, OnTouchesMoved, OnTouchesStationary, OnTouchesEnded, OnTouchesEnded};
        gestureAction = delegate { NOP(); };
    }
    public virtual void  NOP (){}
    /// <summary>
    /// Scales by screen height so y runs from -1 at the bottom to 1 at the top, and x from -aspect
    /// to aspect, centred on 0. Example: on 1920×1080, (960, 1080) becomes (0, 1).
    /// </summary>
    public virtual Vector2  NormalizeTouch(Vector2 input)
    {
        return new Vector2(input.x / Screen.height * 2 - screenAspect, input.y / Screen.height * 2 - 1);
    }
    public virtual void  Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        screenAspect = screenWidth / screenHeight;
        gamePlay = GameObject.Find("GamePlay").GetComponent<GamePlay>();
        brutalidad = GameObject.Find("PlayerEnemy").GetComponent<BrutalidadArtificial>();
        updateAction = UpdateUpdate;
    }
    public virtual void  Update()
    {
        updateAction();
    }
    public virtual void  UpdateUpdate()
    {
        Touch touch = new Touch();
        Vector2 normalTouch = new Vector2();
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            int phase = (int)touch.phase;
            normalTouch = NormalizeTouch(touch.position);
            // The phase handler runs before gestureAction, so a tap recognized in OnTouchesEnded
            // is acted on by OnTap in the same frame, using the end position.
            touchActions[phase](normalTouch);
            gestureAction(normalTouch);
        }
		if (Input.GetKey(KeyCode.UpArrow))
			brutalidad.GUp();
		if (Input.GetKeyUp(KeyCode.UpArrow))
			brutalidad.Idle();
		if (Input.GetKey(KeyCode.LeftArrow))
			brutalidad.GDown();
		if (Input.GetKeyUp(KeyCode.LeftArrow))
			brutalidad.Idle();
		if (Input.GetKeyDown(KeyCode.DownArrow))
			brutalidad.ADown();
		if (Input.GetKeyDown(KeyCode.RightArrow))
			brutalidad.AUp();
		if (Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(gamePlay.Pausa());
    }
    public virtual void  EnableUserInput()
    {
        updateAction = UpdateUpdate;
    }
    public virtual void  DisableUserInput()
    {
        updateAction = NOP;
        // Ends a drag in progress so Idle is sent and the drag-end check still runs.
        ForceEndTouch();
    }
    public virtual void  OnTouchesBegan(Vector2 touch)
    {
        lastTouchBegan = touch;
        iAmDragging = false;
        lastTimeBegan = Time.time;
    }
    public virtual void  OnTouchesMoved(Vector2 touch)
    {
        draggingTouch = touch;
        iAmDragging = true;
    }
    public virtual void  OnTouchesStationary(Vector2 touch)
    {
        // Fires only after holding still for over one second; a touch within 0.001 of the vertical
        // centre triggers neither.
        if (touch.y > tapDeadZone && (Time.time > lastTimeBegan + stationaryTimehold))
		{
            brutalidad.GUp();
		}
        else if (touch.y < -tapDeadZone && (Time.time > lastTimeBegan + stationaryTimehold))
		{
            brutalidad.GDown();
		}
    }
    public virtual void  OnTouchesEnded(Vector2 touch)
    {
        brutalidad.Idle();
        Vector2 deltaTouch = lastTouchBegan - touch;
        iAmDragging = false;
        // A tap moves less than 0.05 (0.0025 squared) and lifts within half a second; anything
        // else is treated as a drag.
        if ((deltaTouch.sqrMagnitude < tapTreshold) && (Time.time < lastTimeBegan + tapTimehold))
        {
            gestureAction = OnTap;
            lastTouchBegan = Vector2.zero;
        }
        else
        {
            OnDragEnded(deltaTouch);
        }
    }
    public virtual void  ForceEndTouch()
    {
        if (iAmDragging)
        {
            OnTouchesEnded(draggingTouch);
        }
    }
    public virtual void  OnTap(Vector2 touch)
    {
        if (touch.y > tapDeadZone)
		{
            brutalidad.AUp();
		}
        else if (touch.y < -tapDeadZone)
		{
            brutalidad.ADown();
		}
        gestureAction = delegate { NOP(); };
    }
    /// <summary>
    /// deltaTouch is start minus end. A y below -0.76 is an upward swipe, which toggles pause only
    /// while paused. A y above 0.76 is a downward swipe, which toggles it only if it began above
    /// 0.8.
    /// </summary>
    public virtual void  OnDragEnded(Vector2 deltaTouch)
    {
        if (deltaTouch.y < -dragTreshold && GamePlay.pausa)
        {
			StartCoroutine(gamePlay.Pausa());
        }
        if (deltaTouch.y > dragTreshold && lastTouchBegan.y > 0.8f)
        {
			StartCoroutine(gamePlay.Pausa());
        }
    }
    public virtual void  Main (){}
}
