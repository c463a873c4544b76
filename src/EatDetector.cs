/*
 * When the player enters, tells the linked Garg to eat from the player's side and tells the
 * player's Keen component it has been eaten.
 */
using UnityEngine;

public class EatDetector : MonoBehaviour {
	[SerializeField] Garg _garg;

	#region Unity Monobehaviours
	private void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			Keen player = col.gameObject.GetComponent<Keen>();
			bool isLeft;
			if (col.transform.position.x < GetComponent<Collider>().bounds.center.x) {
				isLeft = true;
			}
			else {
				isLeft = false;
			}
			_garg.EatPlayer (isLeft);
			player.GetEaten ();
		}
	}
	#endregion
}
