using UnityEngine;

/// <summary>
/// Puts one copy of _effect on every direct child of this object, parented to that child so it
/// follows it.
/// </summary>
public class AddParticles : MonoBehaviour {
	[SerializeField] GameObject	_effect;
	
	// Use this for initialization
	void Start () {
		foreach (Transform child in transform) {
			if (_effect != null) {
				GameObject clone = Instantiate(_effect, child.position, child.rotation);
				clone.transform.parent = child;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
