/*
 * Spawns a copy of a prefab at _parent's position and rotation, either the assigned _prefab or one
 * loaded from Resources by path, optionally parenting it to _parent.
 */
using UnityEngine;

public class SpawnGameObject : MonoBehaviour
{
    [SerializeField] private bool _spawnOnStart;
    [SerializeField] private bool _attachToParent;

    public GameObject _prefab;

    [SerializeField] private Transform _parent;

    private void Start()
    {        
        if (_spawnOnStart)
        {
            SpawnPrefab("0");
            
        }
    }
    public void SpawnPrefab(string prefabString)
    
    {
        // "0" picks _prefab; if _prefab is null, "0" is looked up in Resources instead.
        if (prefabString == "0" && _prefab != null)
        {
            GameObject obj = Instantiate(_prefab, _parent.position, Quaternion.identity); 
            if (_attachToParent)
            obj.transform.parent = _parent;
            // Set after parenting, so the world rotation matches _parent either way.
            obj.transform.rotation = _parent.rotation;
        }
        else
        {
            if (Resources.Load(prefabString) != null)
            {
                GameObject obj = Instantiate(Resources.Load(prefabString), _parent.position, Quaternion.identity) as GameObject;
                if (_attachToParent)
                obj.transform.parent = _parent;
                obj.transform.rotation = _parent.rotation;
            }
        }
       
    }
}
