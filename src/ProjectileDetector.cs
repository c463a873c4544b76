/*
 * Holds Yorp and Garg references; entering its trigger has no effect.
 */
using UnityEngine;

public class ProjectileDetector : MonoBehaviour
{
    [SerializeField]
    private Yorp _yorp;
    [SerializeField]
    private Garg _garg;

    private void OnTriggerEnter(Collider col)
    {
    }
}
