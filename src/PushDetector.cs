using UnityEngine;

/// <summary>
/// Knocks the player away from the side this trigger is on.
/// </summary>
public class PushDetector : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            bool pushRight;
            // If the player is exactly level on x, he is pushed to the left.
            if (col.transform.position.x > transform.position.x)
            {
                pushRight = true; // throw keen to the right
            }
            else
            {
                pushRight = false; // throw keen to the left
            }

            col.GetComponent<Keen>().Push(pushRight);
        }
    }
}
