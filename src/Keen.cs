using UnityEngine;

/// <summary>
/// The player in a level: walks, jumps and pogos with a CharacterController, faces the way it walks,
/// fires the current ray gun, and can be pushed, eaten or killed.
/// </summary>
public class Keen : MonoBehaviour {
    #region Private Variables
    private CharacterController _controller;    // Motor

    private float _horizontalInput;
    private float _verticalVelocity;
    private Vector3 _movementVelocity;

    private bool _isPogoing;
    private bool _wasGrounded;
    private float _landEndTime;
    private float _reloadTimer;
    private bool _isDead;
    #endregion

    #region Public Variables    // SET IN SCENE
    // Animations
    [SerializeField] private AnimationController    _animationController;
    [SerializeField] private Transform              _model;

    // Movement
    [SerializeField] private float                  _speed;
    [SerializeField] private float                  _jumpPower;
    [SerializeField] private float                  _pogoPower;
    [SerializeField] private float                  _gravity;
    [SerializeField] private float                  _pushDistance;

    // Effects
    [SerializeField] private GameObject             _oneUpPrefab;

    // Facing: y is 90 when facing left and 270 when facing right, as the model is turned.
    public Vector3                                  _modelRotation = new Vector3(0, 270, 0);
    #endregion

    #region Unity Monobehaviours
    void Start () {
        _controller = gameObject.GetComponent<CharacterController>();
        _model.localEulerAngles = _modelRotation;
    }

    private void Update()
    {
        // Nothing is read while the pause menu has slowed the game down.
        if (!_isDead && Time.timeScale >= 1)
        {
            // The pogo works only once it is held; pressing it again stops the bouncing.
            if (Input.GetButtonDown("Pogo") && GameManager.Instance.GetPogo())
            {
                _isPogoing = !_isPogoing;
            }

            if (Input.GetButtonDown("Jump") && _controller.isGrounded && !_isPogoing)
            {
                _verticalVelocity = _jumpPower;
            }

            ApplyShooting();
        }
    }

    private void FixedUpdate()
    {
        if (!_isDead)
        {
            _horizontalInput = Input.GetAxis("Horizontal");
            ApplyFacing();
            ApplyGravity();

            _movementVelocity = new Vector3(_horizontalInput * _speed, _verticalVelocity, 0);
            _controller.Move(_movementVelocity * Time.deltaTime);

            ApplyAnimation();
        }
    }
    #endregion

    #region Public Methods
    public void Push(bool right)
    {
        _controller.Move(new Vector3(right ? _pushDistance : -_pushDistance, 0, 0));
    }

    public void Spawn1Up()
    {
        Instantiate(_oneUpPrefab, transform.position + Vector3.up, Quaternion.identity);
    }

    public void GetEaten()
    {
        _isDead = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The object stays active, because Health's Dissolve coroutine runs on it.
    /// </summary>
    public void Kill()
    {
        _isDead = true;
        _animationController.PlayDeathRight();
    }
    #endregion

    #region Private Methods
    private void ApplyFacing()
    {
        if (_horizontalInput != 0)
        {
            _modelRotation = new Vector3(0, _horizontalInput < 0 ? 90 : 270, 0);
            _model.localEulerAngles = _modelRotation;
        }
    }

    /// <summary>
    /// On the ground a pogo bounces off again; otherwise the motor is kept pressed to the floor.
    /// </summary>
    private void ApplyGravity()
    {
        if (_controller.isGrounded)
        {
            if (_isPogoing)
            {
                _verticalVelocity = _pogoPower;
            }
            else if (_verticalVelocity < 0)
            {
                _verticalVelocity = -_gravity * Time.deltaTime;
            }
        }

        _verticalVelocity -= _gravity * Time.deltaTime;
    }

    /// <summary>
    /// A shot needs ammo and the current ray gun's reload time to have passed since the last one.
    /// </summary>
    private void ApplyShooting()
    {
        _reloadTimer -= Time.deltaTime;

        if (Input.GetButtonDown("Fire1") && GameManager.Instance.GetAmmo() > 0 && _reloadTimer <= 0)
        {
            RayGunProfile rayGun = GameManager.Instance._currentRayGunProfile;
            _reloadTimer = rayGun.ReloadTime;

            // The projectile flies along its local right, so facing left turns it round.
            GameObject projectile = Instantiate(rayGun.ProjProfile.Prefab, transform.position, Quaternion.Euler(0, _modelRotation.y == 90f ? 180 : 0, 0));
            projectile.GetComponent<Projectile>().Populate(rayGun.ProjProfile);
            GameManager.Instance.UpdateAmmo(-1);
        }
    }

    /// <summary>
    /// The landing clip plays out unless the player walks on, which ends it.
    /// </summary>
    private void ApplyAnimation()
    {
        bool left = _modelRotation.y == 90f;

        if (!_controller.isGrounded)
        {
            if (left) _animationController.PlayJumpLeft();
            else _animationController.PlayJumpRight();
        }
        else if (!_wasGrounded)
        {
            if (left) _animationController.PlayLandLeft();
            else _animationController.PlayLandRight();
            _landEndTime = Time.time + _animationController.LandAnimLength;
        }
        else if (_horizontalInput != 0)
        {
            if (left) _animationController.PlayMoveLeft();
            else _animationController.PlayMoveRight();
            _landEndTime = Time.time;
        }
        else if (Time.time >= _landEndTime)
        {
            if (left) _animationController.PlayIdleLeft();
            else _animationController.PlayIdleRight();
        }

        _wasGrounded = _controller.isGrounded;
    }
    #endregion
}
