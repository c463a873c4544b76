/*
 * Moves a butler along the x axis at constant speed through a CharacterController. Start sets it
 * heading right with its model slot turned to -90 degrees. SwitchDirection, called by path edges,
 * stops movement, sets the new direction and starts a quarter-second rotation coroutine, which
 * allows movement again when it finishes.
 */
using UnityEngine;
using System.Collections;

public class Butler : MonoBehaviour {
	[SerializeField] private CharacterController	_controller;
	[SerializeField] private Transform				_slot;
	[SerializeField] private bool					_canMove;

	[SerializeField] private float					_horizontalInput;
	[SerializeField] private float					_horizontalVelocity;
	[SerializeField] private Vector3				_movementVelocity;
	[SerializeField] private float					_speed;

	[SerializeField] private Vector3				_targetRotation;

	private void Start() {
		_controller = GetComponent<CharacterController>();

		_horizontalInput = 1;

		_slot.eulerAngles = new Vector3(0, -90, 0);
	}


	private void FixedUpdate() {
		// Speed is in units per second scaled by the step time; for example speed 4 at a 0.02 s
		// step moves 0.08 units.
		_horizontalVelocity = _horizontalInput * _speed * Time.deltaTime;
		_movementVelocity = new Vector3(_horizontalVelocity, 0, 0);

		if (_canMove) {
			_controller.Move (_movementVelocity);
		}
	}

	#region My Functions
	public void SwitchDirection(bool faceLeft) {
		if (faceLeft == true) {
			_targetRotation = new Vector3(0,90,0);
			_horizontalInput = -1;
		}
		else {
			_targetRotation = new Vector3(0,-90,0);
			_horizontalInput = 1;
		}
		_canMove = false;
		StartCoroutine (RotateButler (_targetRotation));
	}

	IEnumerator RotateButler(Vector3 rot) {
		float count = 0;
		while (count < 0.25) {
			count = count + Time.deltaTime;
			// count / 0.25 reaches 1 after a quarter second, so the last step lands on the target
			// rotation before movement resumes.
			_slot.rotation = Quaternion.Lerp(_slot.rotation, Quaternion.Euler(rot), count / 0.25f);
			yield return null;
		}
		_canMove = true;
	}
	#endregion
}
