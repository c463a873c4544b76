/*
 * Opens the door while the player is in its trigger. Entering plays open and makes the door
 * collider an untagged trigger that can be walked through. Leaving plays close and makes it a
 * solid, Solid-tagged blocker again.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	[SerializeField] private Animation _animation;
    [SerializeField] private Collider _doorCollider;


    void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Player") {
            _animation.Play ("open");
            _doorCollider.isTrigger = true;
            _doorCollider.tag = "Untagged";
        }
	}
    void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Player") {
            _animation.Play ("close");
            _doorCollider.isTrigger = false;
            _doorCollider.tag = "Solid";
        }
	}
}
