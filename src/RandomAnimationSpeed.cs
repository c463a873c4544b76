/*
 * At start, gives each state of this object's legacy Animation component its own random playback
 * speed between the two inspector bounds.
 */
using UnityEngine;

public class RandomAnimationSpeed : MonoBehaviour
{
    public float _minimumSpeed;
    public float _maxSpeed;

    void Start()
    {
        if (GetComponent<Animation>() != null)
        {
            foreach (AnimationState state in GetComponent<Animation>())
            {
                state.speed = Random.Range(_minimumSpeed, _maxSpeed);
            }
        }
    }
}
