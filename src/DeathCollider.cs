/*
 * A player who touches this trigger loses one life and is sent back to the map.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            GameManager.Instance.UpdateLives(-1);
            GameManager.Instance.ReturnToMap();
        }
    }
}
