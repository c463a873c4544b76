/*
 * Instantiates every prefab in the array, however many it holds, at _parent's position, and can do
 * so on Start. Each clone can be parented to _parent.
 */
using UnityEngine;

public class SpawnTwoGameObjects : MonoBehaviour
{
    [SerializeField]
    private bool _spawnOnStart;
    [SerializeField]
    private bool _attachToParent;

    public GameObject[] _prefabs;
    [SerializeField]
    private Transform _parent;

    void Start()
    {
        if (_spawnOnStart)
        {
            SpawnPrefab();
        }
    }

    public void SpawnPrefab()
    {
        if (_prefabs != null)
        {
            foreach (GameObject prefab in _prefabs)
            {
                GameObject clone = Instantiate(prefab, _parent.position, Quaternion.identity);
                if (_attachToParent)
                {
                    clone.transform.parent = _parent;
                }
                // Rotation is set in world space after parenting, so each clone matches _parent
                // whether attached or not.
                clone.transform.rotation = _parent.rotation;
            }
        }
    }
}
