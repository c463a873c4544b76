using UnityEngine;

/// <summary>
/// Keeps the camera centred on the player plus an offset, clamped inside cameraBounds.
/// </summary>
public class CameraMovement : MonoBehaviour {
    [SerializeField] Vector2 cameraSpeed = new Vector2(3.2f, 8f);
    [SerializeField] Rect cameraBounds = new Rect(12.2f, 7.7f, 173.4f, 19.75f);
    [SerializeField] Vector2 offset = new Vector2(0, 0.2f);
    [SerializeField] private GameObject player;


    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 startPos = transform.position;
        Vector3 endPos = startPos;

        // Adding and then subtracting endPos.x cancels out, so the target is simply the player's x
        // plus offset.x.
        endPos.x = Mathf.Clamp((endPos.x + offset.x) + (player.transform.position.x - endPos.x), cameraBounds.xMin, cameraBounds.xMax);
        endPos.y = Mathf.Clamp((endPos.y + offset.y) + (player.transform.position.y - endPos.y), cameraBounds.yMin, cameraBounds.yMax);

        MoveObject(transform, transform.position, endPos, cameraSpeed.x);
    }

    /// <summary>
    /// The loop finishes inside one call, so the object ends each frame at endPos; while no time
    /// passes it stays where it is.
    /// </summary>
    void MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0.0f;
        var rate = 1.0f / time;
        while (i < 1.0 && Time.deltaTime > 0)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
        }
    }
}
