/*
 * Keeps a reference to one object, which DestroyPrefab destroys.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour {
	[SerializeField] private GameObject _prefab;
	
	private void DestroyPrefab(){ Destroy(_prefab); }
}
