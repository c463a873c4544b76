/*
 * When the player enters this trigger, tells the linked Garg to charge and passes whether the
 * player is left of the trigger's centre.
 */
using UnityEngine;

public class ChargeDetector : MonoBehaviour {
	[SerializeField] Garg _garg;

	#region Unity Monobehaviours
	private void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			bool isLeft;
			if (col.transform.position.x < GetComponent<Collider>().bounds.center.x) {
				isLeft = true;
			}
			else {
				isLeft = false;
			}
			_garg.ChargeAtPlayer(isLeft);
		}
	}
	#endregion
}
