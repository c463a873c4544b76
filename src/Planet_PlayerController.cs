/*
 * Moves the player over a spherical planet and turns the visible Keen model to face the pressed
 * direction. Each physics step, RotateKeen reads the arrow and WASD keys through PlaceTarget,
 * picks a model yaw and run or idle animation, and sets the step's speed. FixedUpdate then shifts
 * the body along its own forward and right by the input axes. Finally it rebuilds the rotation
 * from the planet centre, so the body stays upright on the surface wherever it walks.
 */
using UnityEngine;

public class Planet_PlayerController : MonoBehaviour
{
    [SerializeField]
    private Transform targetPlanet;
    [SerializeField]
    private Transform _keen;
    [SerializeField]
    private float _horizontalVelocity;
    [SerializeField]
    private float _verticalVelocity;
    [SerializeField]
    private KeenAnimationController _animationController;

    [SerializeField]
    private Transform _target;
    [SerializeField]
    private Vector3 _targetPosition;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private float _lookSpeed;

    private Vector3 vectorNormal;
    private Vector3 vectorCross;
    private float fullSpeed;
    private float diagonalSpeed;

    private void Start()
    {
        fullSpeed = _speed;
        // Diagonal movement uses speed / 1.2, so 6 becomes 5; fullSpeed keeps the original because
        // RotateKeen overwrites _speed every step.
        diagonalSpeed = _speed / 1.2f;
    }

    private void FixedUpdate()
    {
        // Runs first so the diagonal or full speed chosen for this step is the one the axis
        // movement below uses.
        RotateKeen();

        if (Input.GetAxis("Vertical") != 0.0f)
        {
            transform.position += transform.forward * (Input.GetAxis("Vertical") * Time.deltaTime * _speed);
        }

        if (Input.GetAxis("Horizontal") != 0.0f)
        {
            transform.position += transform.right * (Input.GetAxis("Horizontal") * Time.deltaTime * _speed);
        }

        // Up becomes the direction from the planet centre to the player, and forward becomes the
        // tangent perpendicular to it and to the current right.
        vectorNormal = transform.position - targetPlanet.position;
        vectorCross = -Vector3.Cross(vectorNormal, transform.right);
        transform.rotation = Quaternion.LookRotation(vectorCross, vectorNormal);
    }

    private void RotateKeen()
    {
        Vector3 newRotation = Vector3.zero;
        PlaceTarget();

        // Maps key direction to model yaw, e.g. right plus up (x 1, y 1) gives 225 degrees; when
        // opposite keys cancel to (0, 0), yaw stays 0.
        if (_targetPosition.y == 0f)
        {
            if (_targetPosition.x == 1f)
            {
                newRotation = new Vector3(0f, 270f, 0f);
            }
            else if (_targetPosition.x == -1f)
            {
                newRotation = new Vector3(0f, 90f, 0f);
            }
        }
        else if (_targetPosition.y == 1f)
        {
            if (_targetPosition.x == 1f)
            {
                newRotation = new Vector3(0f, 225f, 0f);
            }
            else if (_targetPosition.x == -1f)
            {
                newRotation = new Vector3(0f, 135f, 0f);
            }
        }
        else if (_targetPosition.y == -1f)
        {
            if (_targetPosition.x == 1f)
            {
                newRotation = new Vector3(0f, 315f, 0f);
            }
            else if (_targetPosition.x == -1f)
            {
                newRotation = new Vector3(0f, 45f, 0f);
            }
        }

        // Straight up or down lands here, because the blocks above handle only x of 1 or -1.
        if (_targetPosition.x == 0f)
        {
            if (_targetPosition.y == 1f)
            {
                newRotation = new Vector3(0f, 180f, 0f);
            }
            else if (_targetPosition.y == -1f)
            {
                newRotation = Vector3.zero;
            }
        }

        if (_targetPosition.x != 0f && _targetPosition.y != 0f)
        {
            _speed = diagonalSpeed;
        }
        else
        {
            _speed = fullSpeed;
        }

        // Holding any movement key eases the model toward the yaw, with LerpAngle taking the short
        // way round 360; otherwise the yaw is left alone and idle plays.
        if (Input.GetKey("left") || Input.GetKey("right") || Input.GetKey("up") || Input.GetKey("down") ||
            Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {
            float newY = Mathf.LerpAngle(_keen.transform.localEulerAngles.y, newRotation.y, _lookSpeed * Time.deltaTime);
            _keen.transform.localEulerAngles = new Vector3(0, newY, 0);

            _animationController.PlayRun();
        }
        else
            _animationController.PlayIdle();
    }

    private void PlaceTarget()
    {
        // Reset each call so released keys drop out; left plus right sums to 0 on x.
        _targetPosition = Vector3.zero;

        if (Input.GetKey("left") || Input.GetKey(KeyCode.A))
        {
            _targetPosition += Vector3.left;
        }

        if (Input.GetKey("right") || Input.GetKey(KeyCode.D))
        {
            _targetPosition += Vector3.right;
        }

        if (Input.GetKey("up") || Input.GetKey(KeyCode.W))
        {
            _targetPosition += Vector3.up;
        }

        if (Input.GetKey("down") || Input.GetKey(KeyCode.S))
        {
            _targetPosition += Vector3.down;
        }

        // The marker goes to world coordinates (x, 0, y), not to a point relative to the player.
        _target.transform.position = new Vector3(_targetPosition.x, 0f, _targetPosition.y);
    }
}
