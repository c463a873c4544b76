/*
 * Lets players and enemies pass through a platform by switching off its solid mesh collider while
 * they are inside this trigger, and on again when one leaves.
 */
using UnityEngine;

public class JumpThrough : MonoBehaviour {

    [SerializeField]
    private MeshCollider _meshCollider;



    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Enemy")
        {
            _meshCollider.enabled = false;
        }
    }

    /// <summary>
    /// Repeats every physics step while an occupant stays inside.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Enemy")
        {
            _meshCollider.enabled = false;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Enemy")
        {
            _meshCollider.enabled = true;
        }
    }
}
