/*
 * Runs a simple enemy with a random state machine over the inspector-set states Idle, MoveLeft,
 * MoveRight and Jump, and moves it with a CharacterController each physics step. GetNewState picks
 * a state other than the last one, sets the horizontal input and plays the matching clip. It then
 * starts a timer of random length, or, for a jump when a land clip exists, leaves the next pick to
 * the landing. FixedUpdate runs floor detection, gravity, jumping and animation in that order
 * before moving. Hitting a Solid wall picks a new state at once on the ground, or on landing when
 * in the air.
 */
using UnityEngine;
using System.Collections;

public class EnemyStateMachine : MonoBehaviour {
    #region Private Variables
    private CharacterProfile _profile;
    private CharacterController _controller;    // Motor

    /// <summary>
    /// An index into _states, not a StateEnum value; GetNewState uses it to avoid picking the same
    /// index twice in a row.
    /// </summary>
    private int _currentState;
    /// <summary>
    /// GetNewState matches these by their ToString names, so renaming a member changes behaviour.
    /// </summary>
    private enum StateEnum
    {
        Idle = 0,
        MoveLeft,
        MoveRight,
        Jump,
    }

    private float _horizontalVelocity;
    /// <summary>
    /// Vertical displacement per step: it follows _jumpPower while rising, gravity lowers it while
    /// falling, and landing sets it to zero.
    /// </summary>
    private float _verticalVelocity;
    private Vector3 _movementVelocity;

    /// <summary>
    /// _isJumping means rising and _isFalling means descending; ApplyGravity switches from one to
    /// the other when vertical velocity turns negative.
    /// </summary>
    private bool _isJumping;
    private bool _isFalling;
    /// <summary>
    /// Copied in Start so jump power and speed can be restored after a landing or a wall hit.
    /// </summary>
    private float _startingJumpPower;
    /// <summary>
    /// True only if Jump is in _states; it decides whether landing plays the land clip and whether
    /// falling plays the jump clip.
    /// </summary>
    private bool _canJump;

    private float _startingSpeed;
    /// <summary>
    /// Set when a wall is hit in the air, so that the next landing picks a new state.
    /// </summary>
    private bool _hitSolid;
    #endregion

    #region Public Variables    // SET IN SCENE
    // Animations
    [SerializeField] private float              _animMoveSpeed = 1;
    /// <summary>
    /// Must be assigned, because Start and every state change call into it.
    /// </summary>
    public AnimationController                  _animationController;

    // State Machine
    [SerializeField] private StateEnum[]        _states;
    /// <summary>
    /// Minimum x and maximum y seconds between state changes for idle and moving; Random.Range
    /// picks a float between them.
    /// </summary>
    [SerializeField] private Vector2            _stateTimer;

    // Movement
    public float                                _horizontalInput;

    /// <summary>
    /// When set, a moving enemy has a 1 in 75 chance each physics step of starting a jump.
    /// </summary>
    [SerializeField] private bool               _quickJumper;
    /// <summary>
    /// The starting upward displacement per step; gravity lowers it each step until it turns
    /// negative and the fall begins.
    /// </summary>
    [SerializeField] private float              _jumpPower;
    [SerializeField] private float              _gravity;
    public float                                _speed;

    //Flags
    public bool                                 _isDead;
	#endregion

	#region Unity Monobehaviours
	// Use this for initialization
	void Start () {
        // Jumping is enabled if Jump appears anywhere in _states.
        foreach (StateEnum state in _states)
        {
            if (state == StateEnum.Jump)
            {
                _canJump = true;
            }
        }

        _startingJumpPower = _jumpPower;
        _startingSpeed = _speed;

        _controller = gameObject.GetComponent<CharacterController>();
        // Sets both move clips' speed once here; state changes keep it.
        _animationController.MovementAnimSpeed(_animMoveSpeed);

        // located in FSM
        int firstState = UnityEngine.Random.Range(0, _states.Length);
        // A random index is passed as the state to avoid, so with two or more states the first
        // real pick differs from it.
        GetNewState(firstState);
    }

    private void FixedUpdate()
    {
        if (!_isDead)
        {
            // The order matters: floor detection can start a fall, gravity then handles landing
            // and ends a rise, and jumping then overrides vertical velocity while the enemy is
            // still rising.
            ApplyFloorDetection();  // Detects Solid Floor
            ApplyGravity();
            ApplyJumping();
            ApplyAnimation();

            // Randomly rejitter by jumping.
            if (_horizontalInput != 0 && _quickJumper == true && UnityEngine.Random.Range(0, 75) == 1) {
                // Integer Random.Range(0, 75) returns 0 to 74, so this fires with a chance of 1 in
                // 75.
                _isJumping = true;
            }

            // For example, input -1, speed 3 and a 0.02 s step give -0.06 units this step;
            // vertical velocity is already a per-step displacement and is not scaled here.
            _horizontalVelocity = _horizontalInput * _speed * Time.deltaTime;
            _movementVelocity = new Vector3(_horizontalVelocity, _verticalVelocity, 0);

            _controller.Move(_movementVelocity);
        }
    }
	#endregion

	#region Finite State Machine
	/// <summary>
	/// Picks a random state other than lastState; with only one state in _states that one is kept.
	/// </summary>
	public void GetNewState(int lastState) {
        // Cleared so that a wall hit from an earlier state does not cause another pick on landing.
        _hitSolid = false;
		_currentState = UnityEngine.Random.Range (0, _states.Length);

        // Recalculate stateID
        do
        {
            // Draws again until the index differs from lastState; with only one state the loop
            // runs once and keeps index 0. For example, with three states and lastState 1, a draw
            // of 1 is repeated and a 0 or 2 is kept.
            _currentState = UnityEngine.Random.Range(0, _states.Length);
        } while (_currentState == lastState && _states.Length > 1);

        string target = _states[_currentState].ToString();
        // The previous input, read before the branch overwrites it, decides which way the idle and
        // jump clips face; 0 counts as left.
        float xInput = _horizontalInput;

        // Action the chosen state
        if (target == "Idle") {
			_horizontalInput = 0;

			if (xInput == -1 || xInput == 0){
				_animationController.PlayIdleLeft();
			}
			else {
				_animationController.PlayIdleRight();
			}
        } else if (target == "MoveLeft") {
			_horizontalInput = -1;
			_animationController.PlayMoveLeft();
        } else if (target == "MoveRight") {
			_horizontalInput = 1;
			_animationController.PlayMoveRight();
        } else if (target == "Jump") {
			if (xInput == -1 || xInput == 0) {
				_animationController.PlayJumpLeft();
			}
			else {
				_animationController.PlayJumpRight();
			}
			// Jump leaves the horizontal input unchanged, so the enemy jumps in the direction it
			// was already moving, or straight up after idle.
			_isJumping = true;
        }

        // Checked after the branch, so a fresh Jump pick arrives here with _isJumping already set.
        if (!_isJumping && !_isFalling) {
            // Start a timer to wait while enemy is idle/moving. -  Only Start Coroutines from Active monobehaviours
            StartCoroutine(NewStateTimer());
        }
        else
        {
            // if Landing animation is null then Start the timer to call a new state. 
            // Otherwise the timer is called after the landing animation (WaitForAnimationEnd in HandleLanding)
            if(_animationController.LandClip == null)
            {
                StartCoroutine(NewStateTimer());
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Called from ApplyGravity when an enemy that can jump touches ground after a fall. It plays
    /// the land clip on the current input's side, stops horizontal motion and picks the next state
    /// after the left land clip's length.
    /// </summary>
    private void HandleLanding() {
        // Kill any coroutines because they enable the animation if they complete before the land animation.
        StopAllCoroutines();

        if (_horizontalInput == -1 || _horizontalInput == 0)
        {
            _animationController.PlayLandLeft();
        } 
        else
        {
            _animationController.PlayLandRight();
        }
        // Zeroed after the clip's side is chosen, so the next GetNewState treats the enemy as
        // facing left for idle and jump.
        _horizontalInput = 0;
        StartCoroutine(WaitForAnimationEnd(_animationController.LandAnimLength));
    }
    /// <summary>
    /// Called on a Solid wall hit. On the ground it restores speed and picks a new state at once.
    /// In the air it stops horizontal motion and leaves the pick to the landing through _hitSolid.
    /// </summary>
    public void CollideSolid()
    {
        // Cancels any pending state timer so it cannot fire after this choice.
        StopAllCoroutines();

        if (_isJumping || _isFalling) {
            _horizontalInput = 0;
            _hitSolid = true;

        }
        else {
            _speed = _startingSpeed;
            GetNewState(_currentState);
        }
    }
    #endregion

    #region Internal Physics
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Vector3 relativePos = hit.point - transform.position;

        // Only Solid hits with a sideways offset count, and contacts lower than the pivot are
        // ignored.
        if (hit.collider.tag == "Solid" && relativePos.x != 0 && relativePos.y >= 0)
        {
            CollideSolid();
        }
    }

    /// <summary>
    /// While rising, jump power drops by gravity each step and is used as the vertical
    /// displacement. For example, power 0.3 and gravity 1.5 at 0.02 s steps lose 0.03 per step, so
    /// the rise lasts about 10 steps before ApplyGravity ends it.
    /// </summary>
    private void ApplyJumping()
    {
        if (_isJumping)
        {
            _jumpPower -= _gravity * Time.deltaTime;
            _verticalVelocity = _jumpPower;
        }
    }

    /// <summary>
    /// Handles the change from rising to falling, the fall itself and the landing.
    /// </summary>
    private void ApplyGravity()
    {
        if (_verticalVelocity < 0)
        {
            _isJumping = false;
            _isFalling = true;
        }

        if (_isFalling)
        {
            // Falling speeds up by gravity per second on each step, added to the per-step
            // displacement.
            _verticalVelocity -= _gravity * Time.deltaTime;

            if (_verticalVelocity <= 0)
            {
                _isFalling = true;
            }
        }

        // A landing is any grounded step after falling. An enemy that can jump goes through
        // HandleLanding. An enemy that cannot, and that hit a wall in the air, picks a new state.
        // Jump power is restored for the next jump either way.
        if (_controller.isGrounded)
        {
            if (_isFalling == true)
            {
                if (_canJump == true)
                {
                    HandleLanding();
                }
                else if(_hitSolid == true){
                    StopAllCoroutines();
                    GetNewState(_currentState);
                }
                _jumpPower = _startingJumpPower;
            }
            _isFalling = false;
            // Being grounded always clears falling and vertical velocity, so the next step starts
            // with no downward motion.
            _verticalVelocity = 0;
        }
    }
    private void ApplyAnimation()
    {
        // While falling, enemies that can jump have the jump clip requested again on every step,
        // facing left when input is 0 or -1.
        if (_isFalling && _canJump == true)
        {
            if (_horizontalInput == 0 || _horizontalInput == -1)
            {
                _animationController.PlayJumpLeft();
            }
            else
            {
                _animationController.PlayJumpRight();
            }
        }
    }

    // Unfortunately, the grounded property and onControllerCollisionHit don't work together properly. so I Raycast on every Block.
    private void ApplyFloorDetection()
    {
        // The right ray sets hitLeft and the left ray sets hitRight; only the case where both are
        // false is used, so the swapped names do not change the result.
        bool hitLeft = true;
        bool hitRight = true;

        // Get Edges
        float xEdgeLeft = transform.position.x - 0.7f;
        // The probes sit 0.7 units either side of the pivot and start 0.5 above it; with a ray
        // length of 1.0 they reach 0.5 below the pivot.
        float xEdgeRight = transform.position.x + 0.7f;

        // Pivot Right
        Vector3 posRaycastRight = new Vector3(xEdgeRight, transform.position.y + .5f, transform.position.z);
        Vector3 posRaycastLeft = new Vector3(xEdgeLeft, transform.position.y + .5f, transform.position.z);

        // Raycast DOWN from Pivot
        Ray rRight = new Ray(posRaycastRight, Vector3.down);
        Ray rLeft = new Ray(posRaycastLeft, Vector3.down);

        // Debug
        Debug.DrawRay(posRaycastRight, Vector3.down * 1.0f, Color.blue);
        Debug.DrawRay(posRaycastLeft, Vector3.down * 1.0f, Color.blue);

        // Collision Check
        RaycastHit hitInfoRight;
        if (Physics.Raycast(rRight, out hitInfoRight, 1.0f))
        {
            // Only Solid or Jump Through colliders count as floor; any other hit, or no hit,
            // counts as empty.
            if (hitInfoRight.collider.tag == "Solid" || hitInfoRight.collider.tag == "Jump Through")
            {
                hitLeft = true;
            }
            else
            {
                hitLeft = false;
            }
        }
        else
        {
            hitLeft = false;
        }

        RaycastHit hitInfoLeft;
        if (Physics.Raycast(rLeft, out hitInfoLeft, 1.0f))
        {
            if (hitInfoLeft.collider.tag == "Solid" || hitInfoLeft.collider.tag == "Jump Through")
            {
                hitRight = true;
            }
            else
            {
                hitRight = false;
            }
        }
        else
        {
            hitRight = false;
        }

        // Apply for Falling Animation.
        if(!hitRight && !hitLeft && !_isJumping)
        {
            // When both probes are over empty space and the enemy is not rising, a fall starts;
            // only landing in ApplyGravity clears it.
            _isFalling = true;
        }
    }

    #endregion

    #region Income Control Methods
    /// <summary>
    /// Waits a random time between _stateTimer.x and _stateTimer.y seconds, then picks a state
    /// other than the current one; StopAllCoroutines in landing and wall hits cancels it.
    /// </summary>
    private IEnumerator NewStateTimer()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(_stateTimer.x, _stateTimer.y));
        GetNewState(_currentState);
    }

	/// <summary>
	/// Used after landing with the land clip's length, so the next state starts when the clip ends.
	/// </summary>
	IEnumerator WaitForAnimationEnd(float time) {
        yield return new WaitForSeconds(time);
        GetNewState(_currentState);
    }
    #endregion
}
