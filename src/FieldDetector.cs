using UnityEngine;

/// <summary>
/// Damages the player on entry and spawns an optional effect at this object.
/// </summary>
public class FieldDetector : MonoBehaviour {
    [SerializeField]private GameObject _effectPrefab;

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            // The player takes a hit from the field.
            col.gameObject.GetComponent<Health>().TakeDamage();
            if (_effectPrefab != null) {
                // spawns the effect as a child of this object
                GameObject clone = Instantiate(_effectPrefab, transform.position, Quaternion.identity);
                clone.transform.parent = transform;
            }
        }
    }

}
