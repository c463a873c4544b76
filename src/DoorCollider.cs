/*
 * A player who reaches this trigger marks the current level complete and returns to the map.
 */
using UnityEngine;

public class DoorCollider : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameManager.Instance._currentLevelProfile.CompleteLevel();
            GameManager.Instance.ReturnToMap();
        }
    }
}
