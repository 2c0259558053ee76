/*
 * Drives one pooled letter cube through its states. Setup places the cube above its column and
 * drops it in with a tween while it is in Freez, then makes it Active when the drop ends; Active
 * cubes fall each frame at their speed plus fading inertia. Dragging goes through OnCatch,
 * MoveManual and OnRelease, which keep the largest recent drag step as inertia. Reaching floor
 * height calls the collide callback, passing a screen side asks GameLogic to remove the cube, and
 * Complete tweens it into a target circle. SetState fires onBecomeInactive when a cube leaves
 * Active, Catch or Freez for Inactive or Complete.
 */
using UnityEngine;
using Words;

public class LetterView : MonoBehaviour 
{
    public enum LetterStates {Inactive, Active, Complete, Freez, Catch}

    private SpriteRenderer spriteRenderer;
    private LetterStates letterState;

    public Sprite letterSprite
    {
        get {return spriteRenderer.sprite;}
    }

    private LetterStates state
    {
        get { return letterState; }
    }

    public bool isFree
    {
        get { return state == LetterStates.Inactive; }
    }

	public char character {get; private set;}

    public bool isActive 
    {
        get { return state == LetterStates.Active; }
    }

    public bool isComplete
    {
        get { return state == LetterStates.Complete; }
    }

    public event System.Action<LetterView> onEndAppearance;
    public event System.Action<LetterView> onEndMoving;

    private const float cCompletingTime = 0.3f;
    private const float cRemoveTime = 0.5f;
    private OnLetterCollideDelegate onCollide;
    private OnLetterTouchDelegate onBecomeInactive;
    private LTDescr complMove;
    private LTDescr complScale;
    private float removeTarget;
    private float xInertion;
    private float yInertion;
    private float speed;
    private bool wasMove;
    /// <summary>
    /// This is the per-frame move length below which the cube counts as stopped.
    /// </summary>
    private const float minSpeed = 0.1f;

    private void Awake()
    {
        letterState = LetterStates.Inactive;
        spriteRenderer = transform.Find("Sprite").GetComponent<SpriteRenderer>();
    }

    public Vector2 position
    {
        get {return new Vector2(transform.position.x, transform.position.y);}
    }

    public Vector3 screenPosition
    {
        get {return Camera.main.WorldToScreenPoint(transform.position);}
    }

    private void Update()
    {
		if (GameLogic.instance.isPaused)
			return;

		if (Mathf.Abs (xInertion) > 0.001f)
			xInertion *= (state == LetterStates.Catch ? 0.8f : 0.96f);

		if (Mathf.Abs (yInertion) > 0.001f)
			yInertion *= (state == LetterStates.Catch ? 0.8f : 0.96f);

		if (state == LetterStates.Active)
        {
			// Values under 0.001 are treated as zero here but are not reset.
			float tmpX = Mathf.Abs (xInertion) > 0.001f ? xInertion : 0;
			float tmpY = Mathf.Abs (yInertion) > 0.001f ? yInertion : 0;
			
			// speed is stored negated, so the cube moves down by speed * deltaTime, while inertia
			// is added per frame without deltaTime.
			Vector3 tmpTranslate = new Vector3 (tmpX, speed * Time.deltaTime + tmpY, 0f);
            transform.position += tmpTranslate;

            CheckFroor();

            // |x| >= worldSize.x means the cube has passed the left or right edge.
            if(Mathf.Abs(transform.position.x) >= Constants.worldSize.x)
                GameLogic.instance.OnRemoveLetter(this);

            if (tmpTranslate.magnitude >= minSpeed)
                wasMove = true;
            else 
            {
                // onEndMoving fires only on the first slow frame after a moving frame, so once per
                // stop.
                if(wasMove && onEndMoving != null)
					onEndMoving(this);
                wasMove = false;
            }
            
        }
    }

	public void Setup(char c, float x, float y, float scale, float speed_, 
			OnLetterCollideDelegate onCollide_, OnLetterTouchDelegate onBecomeInactive_,
			int line, int lines)
    {
        gameObject.SetActive(true);
        onCollide = onCollide_;
        this.onBecomeInactive = onBecomeInactive_;
		character = c;
		// The cube starts 2 units plus line cube heights above y, at z -3.
		transform.position = new Vector3 (x, y + 2f + Constants.cCubeSize * line, -3f);
		transform.localScale = new Vector3(scale, scale, scale);
		speed = -speed_;
        // Subtracting 65 maps 'A' to index 0, so c must be an uppercase letter with an image.
        spriteRenderer.sprite = LettersLib.instance.images [c-65];

        // During Freez, Update does not move the cube while the drop tween runs.
        SetState(LetterStates.Freez);

        xInertion = 0f;
        yInertion = 0f;

        wasMove = false;

		LeanTween.moveY (gameObject, y - (lines  - line - 1) * Constants.cCubeSize, 0.6f
			).setEaseInBack().setOnComplete (() =>
		{
			SetState (LetterStates.Active);
				if (onEndAppearance != null)
					onEndAppearance (this);
			});

		spriteRenderer.color = Color.white;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // Going Inactive fires onBecomeInactive if the cube was in play; cancelling its tweens
        // keeps a pending drop callback from making it Active again.
        SetState(LetterStates.Inactive);
		LeanTween.cancel (gameObject);
		xInertion = 0f;
		yInertion = 0f;
    }

    public void Complete(Vector3 targetPos, float scale)
    {
		// Moving from a play state to Complete triggers onBecomeInactive before the tweens start.
		SetState (LetterStates.Complete);
        Vector3 scaleV = new Vector3 (scale, scale, scale);
		complMove = LeanTween.move (gameObject, targetPos, cCompletingTime).setEase (LeanTweenType.easeInQuad);
		complScale = LeanTween.scale (gameObject, scaleV, cCompletingTime).setEase (LeanTweenType.easeInQuad);

		xInertion = 0f;
		yInertion = 0f;
    }

    public void Freez()
    {
        // Only Active cubes freeze; dropping-in or held cubes keep their state.
        if (state != LetterStates.Active)
            return;
            
        SetState(LetterStates.Freez);
    }

	public void MoveManual(float x, float y)
	{
		// Moves are ignored unless the cube is being held.
		if (state == LetterStates.Catch)
		{
			transform.Translate (x, y, 0f);

			CheckFroor ();

			// The state is checked again because the collide callback in CheckFroor may have
			// changed it.
			if (state == LetterStates.Catch)
			{
				// Each axis keeps the larger drag step, which becomes the throw when the cube is
				// released.
				if(Mathf.Abs (xInertion) < Mathf.Abs (x))
					xInertion = x;

				if(Mathf.Abs (yInertion) < Mathf.Abs (y))
					yInertion = y;
			}
		}
	}

    private void CheckFroor()
    {
        // Completing cubes ignore the floor while they fly to their circle.
        if (state == LetterStates.Complete)
            return;

        if (transform.position.y <= Constants.floorY && onCollide != null)
            onCollide(this);
    }

    public void SetSpeed(float speed_)
    {
        speed = -speed_;
    }

    private void SetState(LetterStates state_)
    {
        // Moves among Active, Catch and Freez never fire onBecomeInactive; it fires only on a move
        // from that group to Inactive or Complete.
        if(state_ != LetterStates.Active && state_ != LetterStates.Catch && state_ != LetterStates.Freez)
        {
            if(letterState == LetterStates.Active || letterState == LetterStates.Catch || letterState == LetterStates.Freez)
            {
                if(onBecomeInactive != null)
                    onBecomeInactive(this);
            }
        }

        letterState = state_;

    }

    public void OnCatch()
    {
        xInertion = 0f;
        yInertion = 0f;

        SetState(LetterStates.Catch);
        GameLogic.instance.OnLetterCatch(this);
    }

    public void OnRelease()
    {
        if(state != LetterStates.Catch)
            return;

        // Setting wasMove means the next slow frame after release fires onEndMoving.
        SetState(LetterStates.Active);

        // if the cube moves fast, turn swipe sound on
        if(Mathf.Abs(xInertion) > 0.3f || Mathf.Abs(yInertion) > 0.3f)
            GameSound.instance.SwipeSound();

		wasMove = true;
    }
}
