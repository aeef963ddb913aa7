/*
 * Shared movement logic for characters, run on the physics step. Subclasses only answer
 * WantToMoveLeft and WantToMoveRight, and ProcessState runs a state machine over IDLE, WALKING,
 * JUMPING, GOING_DOWN and GOING_UP. Every decision comes from point probes against the Wall,
 * Ground, Trampoline and KnockDown layers at offsets from the character's position. Each state
 * change goes through SetTriggerAndState, which picks the skeleton animation and its speed before
 * recording the new state. While the game is paused the animation is frozen and nothing moves.
 */
using UnityEngine;

public abstract class CharacterMovement : MonoBehaviour {
    public float Speed = 0.2f;
    public float UpSpeed = 0.2f;
    public float DownSpeed = 0.2f;
    // We are facing -1 for left or 1 for right
    public int Direction;

	/// <summary>
	/// Horizontal bounds. Crossing one by a small amount moves the character 41 units to the same
	/// distance inside the opposite bound, so 20.6 becomes -20.4.
	/// </summary>
	const float LEFT = -20.5f;
	const float RIGHT = 20.5f;

    /// <summary>
    /// Animation speed saved when pausing and restored on resume.
    /// </summary>
    private float oldTimeScale = 0;

	protected int MaskKnockDown{ get; private set; }

    // The object to animate and handle movements
    public CharacterStateManager<CharacterState> CurrentState {get; private set;}

    protected SkeletonAnimation skeletonAnimation;

    abstract protected bool WantToMoveLeft();
    abstract protected bool WantToMoveRight();

    // Use this for initialization
    protected virtual void Start () {
        Init();
        // Any Direction other than -1 or 1, including the default 0, faces right.
        if (Direction != 1 && Direction != -1)
        {
            Direction = 1;
        }

        MaskKnockDown = 1 << LayerMask.NameToLayer("KnockDown");
    }

	public void Init()
	{
        CurrentState = new CharacterStateManager<CharacterState>(CharacterState.IDLE);
    }

    private void SwitchSide(){
		if (transform.position.x > RIGHT) {
            transform.Translate (-41, 0, 0);
		}
		else if (transform.position.x < LEFT) {
            transform.Translate (41, 0, 0);
        }
	}

	protected virtual void ProcessPreState()
	{
	}

	protected virtual void ProcessPostState()
	{
	}

	protected void SetTriggerAndState(string trigger,CharacterState state)
	{
		FireAnimatorTrigger (trigger);
        CurrentState.ChangeState(state, null);
	}

	/// <summary>
	/// Per step, the order is: pause check, facing, wrap, the pre-state hook, the state machine,
	/// then the post-state hook.
	/// </summary>
	void FixedUpdate () {
        if (GameManager.Paused)
        {
            DisableAnimations();
            return;
        }
        EnableAnimations();

        skeletonAnimation.skeleton.FlipX = Direction != 1;

		SwitchSide ();

		ProcessPreState ();

		ProcessState ();

		ProcessPostState ();
	}

	private bool KnockDown()
	{
		// Probes half a unit above the feet. A KnockDown collider without a KnockOffBehaviour logs
		// an error and counts as no knock-down.
		Vector3 ground = transform.position;
		ground.y += 0.5f;
		Collider2D result;
		if (!checkBottomCollisionWithLayer ("KnockDown", ground,out result)) {
			return false;
		}
		if (result.GetComponent<KnockOffBehaviour> () != null) {
			return result.GetComponent<KnockOffBehaviour> ().IsKnockingOff ();
		}
        Debug.LogError("Could not find KnockOffBehaviour for the KnockDown object " + result.name);
		return false;
	}

	private void ProcessState()
	{
		// A knock-down is checked before every state and forces IDLE on each step it is active.
		if (KnockDown ()) {
			this.SetTriggerAndState ("GoIdle",CharacterState.IDLE);
			return;
		}
		if (CurrentState.CurrentState == CharacterState.IDLE) 
		{
			// Standing with no Ground under the feet starts a fall. A wish to move that a wall
			// blocks keeps the character idle.
			if (!IsGrounded ()) {
                this.SetTriggerAndState ("GoFall",CharacterState.GOING_DOWN);
				return;
			}
			if (WantToMoveLeft ()) {
				if (HasLeftPassage ()) {
                    this.SetTriggerAndState ("GoWalk", CharacterState.WALKING);
					Direction = -1;
				}
				return;
			}
			if (WantToMoveRight ()) {
				if (HasRightPassage()) {
                    this.SetTriggerAndState ("GoWalk", CharacterState.WALKING);
					Direction = 1;
				}
				return;
			}
			return;
		}
		if (CurrentState.CurrentState == CharacterState.JUMPING)
		{
			// The jump lasts jumpHeight / Speed physics steps: with Speed 0.2 that is 10 steps, so
			// maxTime is 10 * fixedDeltaTime seconds, moving 0.2 sideways and 0.025 up per step.
			float jumpHeight = 2;
			float time = jumpHeight /Speed;
			float maxTime = time * Time.fixedDeltaTime;
			if (CurrentState.TimeSinceStart() <= maxTime) {
				transform.Translate (Speed * Direction, 0.025f, 0);
			} else{
                this.SetTriggerAndState ("GoFall", CharacterState.GOING_DOWN);
			}
            return;
        }
		if (CurrentState.CurrentState == CharacterState.WALKING)
		{
			// A wall one unit ahead flips Direction and goes idle. If no Ground lies 0.45 ahead, a
			// jump starts; otherwise the character steps Speed units.
			if (WantToMoveLeft ()) {
				if (HasLeftPassage ()) {
					if (isEdgedLeft ()) {
                        this.SetTriggerAndState ("GoJumpTo",CharacterState.JUMPING);
					} else {
						Direction = -1; 
						transform.Translate (-Speed, 0, 0);
					}
				} else {
					Direction = Direction * -1;
                    this.SetTriggerAndState ("GoIdle",CharacterState.IDLE);
				}
				return;
			}
			if (WantToMoveRight ()) {
				if (HasRightPassage()) {
					if (IsEdgedRight ()) {
                        this.SetTriggerAndState ("GoJumpTo",CharacterState.JUMPING);
					} else {
						Direction = 1;
						transform.Translate (Speed, 0, 0);
					}
				} else {
					Direction = Direction * -1;
                    this.SetTriggerAndState ("GoIdle",CharacterState.IDLE);
				}
				return;
			}
            this.SetTriggerAndState ("GoIdle",CharacterState.IDLE);
			return;
        }
		if (CurrentState.CurrentState == CharacterState.GOING_DOWN)
		{
			// The fall step comes before the landing check. A trampoline under the feet bounces
			// the character up instead.
			transform.Translate (0, -DownSpeed, 0);
			if (IsGrounded ()) {
                this.SetTriggerAndState ("GoIdle",CharacterState.IDLE);
				return;
			}
			Collider2D result;
			if (IsOnTrampoline (out result)) {
				BounceAndGoUp (result);
			}
			return;
		}
		if (CurrentState.CurrentState == CharacterState.GOING_UP)
		{
            // For the first 0.1 s after a bounce the character sinks at half the fall speed and
            // takes no exit.
            if (CurrentState.TimeSinceStart() < 0.1f)
			{
				transform.Translate (0, -DownSpeed/2, 0);
			}
			else if (hasPlatformRight () && WantToMoveRight ()) {
				this.Direction = 1;
				this.SetTriggerAndState ("GoJumpOut",CharacterState.JUMPING);
				return;
			}
			else if (hasPlatformLeft () && WantToMoveLeft ())  {
				this.Direction = -1;
				this.SetTriggerAndState ("GoJumpOut",CharacterState.JUMPING);
				return;
			}
			else {
				transform.Translate (0,UpSpeed,0);
				// Rising turns into a fall on hitting Ground or Trampoline 2.75 above the feet, or
				// on passing y = 10.
				if (isHeadBang () || transform.position.y > 10) {
                    this.SetTriggerAndState ("GoFall",CharacterState.GOING_DOWN);
				}
			}
			return;
		}
	}

	/// <summary>
	/// The trampoline animates only if it has a TrampolineAnimator.
	/// </summary>
	virtual protected void BounceAndGoUp(Collider2D trampolineCollider)
	{
        this.SetTriggerAndState ("GoUp",CharacterState.GOING_UP);
		TrampolineAnimator animator = trampolineCollider.gameObject.GetComponent<TrampolineAnimator> ();
		if (animator == null) {
			return;
		}
		animator.Animate ();
	}

	/// <summary>
	/// Probes one unit to the side and half a unit up for a Wall collider.
	/// </summary>
	private bool _hasPassage(int direction)
	{
		Vector2 side = transform.position;
		side.x += direction;
		side.y += 0.5f;
		return !checkBottomCollisionWithLayer ("Wall", side);
	}

	protected bool HasLeftPassage()
	{
		return _hasPassage (-1);
	}

	protected bool HasRightPassage()
	{
		return _hasPassage (1);
	}

	public static bool checkBottomCollisionWithLayer(string layerName,Vector2 groundPoint)
	{
		Collider2D dummy;
		return checkBottomCollisionWithLayer (layerName,groundPoint,out dummy);
	}

	/// <summary>
	/// Tests a single point against the named layer. Returns the first overlapping collider, or
	/// null and false when none overlaps.
	/// </summary>
	public static bool checkBottomCollisionWithLayer(string layerName, Vector2 groundPoint,out Collider2D colliderResult)
	{
		int layerMask = 1 << LayerMask.NameToLayer (layerName);
		Collider2D[] cols = Physics2D.OverlapPointAll (groundPoint,layerMask);
		if (cols.Length >0) {
			colliderResult = cols [0];
		} else {
			colliderResult = null;
		}
		return cols.Length > 0;
	}

	public bool IsGrounded()
	{
		return checkBottomCollisionWithLayer ("Ground", transform.position);
	}

	private bool IsOnTrampoline(out Collider2D collider)
	{
		return checkBottomCollisionWithLayer ("Trampoline", transform.position,out collider);
	}

	private bool isEdgedLeft(){
		Vector2 left = transform.position;
		left.x -= 0.45f;
        return (!checkBottomCollisionWithLayer("Ground", left));
	}

	private bool IsEdgedRight(){
		Vector2 right = transform.position;
		right.x += 0.45f;
        return (!checkBottomCollisionWithLayer("Ground", right));
	}

	private bool isHeadBang() {
		Vector2 head = transform.position;
		head.y += 2.75f;
		return checkBottomCollisionWithLayer ("Ground", head) || checkBottomCollisionWithLayer ("Trampoline", head);
	}

	/// <summary>
	/// A platform needs Ground two units to the side, and neither Ground nor Wall UpSpeed above
	/// that point.
	/// </summary>
	private bool _hasPlatform(float direction) {
		Vector2 step = transform.position;
		step.x += 2 * direction;
		if (!checkBottomCollisionWithLayer ("Ground", step)) {
			return false;
		}
		// Check for empty room on top:
		step.y += UpSpeed;
		return !checkBottomCollisionWithLayer ("Ground", step) && !checkBottomCollisionWithLayer ("Wall", step);
	}

	protected bool hasPlatformRight()
	{
		return _hasPlatform (1);
	}

	protected bool hasPlatformLeft()
	{
		return _hasPlatform (-1);
	}

    void Awake () {
        skeletonAnimation = this.GetComponentInChildren<SkeletonAnimation>();
        skeletonAnimation.timeScale = 1;
    }

    private void DisableAnimations()
    {
        // The 0.05 threshold keeps an already frozen speed from being saved, so resuming restores
        // the last running speed.
        if (skeletonAnimation.timeScale > 0.05)
        {
            oldTimeScale = skeletonAnimation.timeScale;
            skeletonAnimation.timeScale = 0;
        }
    }

    private void EnableAnimations()
    {
        if (skeletonAnimation.timeScale < 0.05)
        {
            skeletonAnimation.timeScale = oldTimeScale;
        }
    }

    /// <summary>
    /// Maps each trigger to a skeleton animation and speed. Walk speed scales with Speed, so 0.2 *
    /// 14 = 2.8. An unmatched trigger sets the name Idle and leaves the speed unchanged.
    /// </summary>
    private void FireAnimatorTrigger(string trigger)
    {
        string animationToEnter = "Idle";

        if (trigger.Equals("GoIdle"))
        {
            skeletonAnimation.timeScale = 42f / 60f;
            animationToEnter = "idle";
        }
        else if (trigger.Equals("GoWalk"))
        {
            skeletonAnimation.timeScale = Speed * 7f * 2f;
            animationToEnter = "walk";

        }
        else if (trigger.Equals("GoJumpTo"))
        {
            skeletonAnimation.timeScale = 1;
            animationToEnter = "jump2";

        }
        else if (trigger.Equals("GoJumpOut"))
        {
            skeletonAnimation.timeScale = 1;
            animationToEnter = "jump";

        }
        else if (trigger.Equals("GoFall"))
        {
            skeletonAnimation.timeScale = 1;
            animationToEnter = "falling";

        }
        else if (trigger.Equals("GoUp"))
        {
            skeletonAnimation.timeScale = 1;
            animationToEnter = "falling";
        }

        skeletonAnimation.AnimationName = animationToEnter;

    }
}
