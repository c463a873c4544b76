/*
 * Destroys its GameObject a set number of seconds after Start, using scaled time through
 * WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterSeconds : MonoBehaviour {
	[SerializeField]
	private float _seconds;

	private void Start(){
		StartCoroutine (DestroyAfterWait());
	}

	private IEnumerator DestroyAfterWait() {
		yield return new WaitForSeconds(_seconds);
		Destroy(gameObject);
	}
}
