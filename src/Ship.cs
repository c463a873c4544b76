/*
 * Shows the ship as complete or incomplete, depending on whether GameManager reports all four
 * parts. It tells the pause menu both that state and whether the player is inside its trigger.
 * PlayOutro plays the outro clip, hides Keen, disables planet movement and detaches the camera so
 * it glides to a set pose. CameraAttach parents the camera to the ship, plays the loop clip and
 * lets FixedUpdate fly the ship along its local -z.
 */
using UnityEngine;

public class Ship : MonoBehaviour
{
    [SerializeField]
    private PauseMenu _menu;
    [SerializeField]
    private MeshFilter _filter;
    [SerializeField]
    private Mesh _incomplete;
    [SerializeField]
    private Mesh _completed;
    [SerializeField]
    private GameObject _incompleteEffects;
    [SerializeField]
    private GameObject _completeEffects;
    [SerializeField]
    private GameObject _keen;
    [SerializeField]
    private GameObject _camera;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private Animation _wiggle;

    private bool _readyToMove;
    private bool _lerpCamera;
    [SerializeField]
    private Vector3 _cameraPosition;
    [SerializeField]
    private Vector3 _cameraRotation;
    [SerializeField]
    private float _cameraLerpSpeed;
    // start time
    private float _startLerpTime;
    // journey length
    private float _journeyLength;

    // Start is called before the first frame update
    void Start()
    {
        // All four part flags must be true; a single missing part gives the incomplete ship.
        if (GameManager.Instance.GetPart1() && GameManager.Instance.GetPart2() && GameManager.Instance.GetPart3() && GameManager.Instance.GetPart4())
        {
            _menu._hasAllParts = true;
            _filter.mesh = _completed;
            // The completed look poses the mesh's parent, while the incomplete branch resets the
            // mesh object itself and leaves the parent's pose unchanged.
            _filter.gameObject.transform.parent.localPosition = new Vector3(0.2659f, 0.47971f, -0.0985f);
            _filter.gameObject.transform.parent.localEulerAngles = new Vector3(13.793f, 357.153f, 31.332f);

            _incompleteEffects.SetActive(false);
            _completeEffects.SetActive(true);
        }
        else
        {
            _menu._hasAllParts = false;
            _filter.mesh = _incomplete; 
            _filter.gameObject.transform.localPosition = Vector3.zero;
            _filter.gameObject.transform.localEulerAngles = new Vector3(270f, 180f, 0f);

            _incompleteEffects.SetActive(true);
            _completeEffects.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the flag again on every physics step while the player stays inside; only exit clears
    /// it.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            _menu._inShipRange = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            _menu._inShipRange = false;
        }
    }

    public void PlayOutro()
    {
        GetComponent<Animation>().Play("shipOutro");
        _lerpCamera = true;
        _keen.SetActive(false);
        // Keen's parent must carry Planet_PlayerController, or GetComponent returns null and this
        // line throws.
        _keen.transform.parent.gameObject.GetComponent<Planet_PlayerController>().enabled = false;
        _camera.transform.parent = null;
        // start time
        _startLerpTime = Time.time;
        // journey length
        _journeyLength = Vector3.Distance(_camera.transform.position, _cameraPosition);

    }

    public void CameraAttach()
    {
        _camera.transform.GetChild(0).gameObject.SetActive(true);
        _camera.transform.parent = transform;
        _readyToMove = true;
        _wiggle.Play("shipLoop");
    }

    private void FixedUpdate()
    {
        if (_readyToMove)
        {
            transform.Translate(-Vector3.forward * _speed * Time.deltaTime);
        }

        // The lerp starts from the current pose and uses a fraction that grows with time, so each
        // step closes a bigger share of what is left: with speed 2 and length 10, after 1 s it
        // covers 20% of the gap. Lerp clamps the fraction at 1, and lerping stops within 0.1
        // units.
        if (_lerpCamera)
        {
            // Distance moved equals elapsed time times speed..
            float distCovered = (Time.time - _startLerpTime) * _cameraLerpSpeed;

            // Fraction of journey completed equals current distance divided by total distance.
            float fractionOfJourney = distCovered / _journeyLength;

            // Set our position as a fraction of the distance between the markers.
            _camera.transform.position = Vector3.Lerp(_camera.transform.position, _cameraPosition, fractionOfJourney);
            _camera.transform.localEulerAngles = Vector3.Lerp(_camera.transform.localEulerAngles, _cameraRotation, fractionOfJourney);
            if (Vector3.Distance(_camera.transform.position, _cameraPosition) < .1f)
            {
                _lerpCamera = false;
            }
        }
    }
}
