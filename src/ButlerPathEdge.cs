/*
 * Turns any Butler-tagged object that enters this trigger; a right edge sends it left.
 */
using UnityEngine;

public class ButlerPathEdge : MonoBehaviour {
	[SerializeField]private bool _rightEdge;

	private void OnTriggerEnter(Collider col) {
		if (col.tag == "Butler") {
			col.gameObject.GetComponent<Butler>().SwitchDirection(_rightEdge);
		}
	}
}
