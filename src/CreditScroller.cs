/*
 * Scrolls the credits up each physics step until their local height reaches the target. It then
 * stops scrolling, puts them back at the starting height, calls the pause menu's Outro and
 * deactivates itself.
 */
using UnityEngine;

public class CreditScroller : MonoBehaviour {
	[SerializeField] private float	_speed;
	[SerializeField] private float	_targetHeight;
	[SerializeField] private PauseMenu _menu;

	private float	_startingHeight;
	private bool 	_scroll;

	private void Start() {
		_startingHeight = transform.localPosition.y;
		_scroll = true;
	}

	private void FixedUpdate() {
		if (_scroll) {
			if (transform.localPosition.y < _targetHeight) {
				transform.Translate(Vector3.up * _speed * Time.deltaTime);
			}
			else {
				_scroll = false;
				// The starting height is put back with fixed x and z.
				transform.localPosition = new Vector3(-6,_startingHeight,14);
				_menu.Outro();
				gameObject.SetActive(false);
			}
		}
	}
}
