using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy that reacts when the player is above it and eats the player on trigger contact, costing
/// one life and returning to the map.
/// </summary>
public class PatPat : MonoBehaviour
{

    [SerializeField] private Animation _animation;

    [SerializeField] private PatPatAnimationController _animationController;


    // The rest of these fields are used to calculate whether Pat Pat should attack the player

    private Vector3 _colliderCenter;

    private Vector3 _patPatCenter;

    private void Start()
    {
        // Calculate the position of Pat Pat with the collider

        _colliderCenter = gameObject.GetComponent<BoxCollider>().center;

        // The centre is computed once, with the y value left out of the collider offset, so moving
        // the object later leaves the ray and the comparisons at the old spot.
        _patPatCenter = new Vector3(transform.position.x + _colliderCenter.x, transform.position.y, transform.position.z + _colliderCenter.z);

        _animationController.PlayIdle();
    }

    private void Update()
    {
        Debug.DrawRay(_patPatCenter, Vector3.up * 4.8f, Color.green);

        // If the player jumps above Pat Pat's head, Pat Pat should attack the player

        if (Physics.Raycast(new Ray(_patPatCenter, Vector3.up), out RaycastHit hit, 4.8f))
        {
            if (hit.collider.tag == "Player")
            {
                float time;

                // Players more than 1.5 units above the centre get the clear2 reaction.
                if (hit.transform.position.y - _patPatCenter.y > 1.5f)
                {

                    _animationController.PlayClear2();

                    time = _animationController._clear2.length;
                }
                else
                {
                    _animationController.PlayClear1();

                    time = _animationController._clear1.length;
                }

                // This starts a new coroutine on every frame the player stays over the enemy.
                // OnTriggerEnter stops all of them before the eat sequence starts.
                StartCoroutine(WaitForAnimationEnd(time, false));
            }
        }
    }

    // Eat the player if they collide with the PatPat's head

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {

            var player = col.gameObject.GetComponent<Keen>();

            var playerPosition = col.transform.position;

            // Cancels pending clear timers so their PlayIdle calls cannot interrupt the eat
            // animation.
            StopAllCoroutines();

            float time;

            // Players more than 4 units above the centre are eaten from above.
            if (playerPosition.y - _patPatCenter.y > 4)
            {
                _animationController.PlayEatUp();

                time = _animationController._eatUp.length;
            }
            else if (playerPosition.x > _patPatCenter.x)
            {
                _animationController.PlayEatRight();

                time = _animationController._eatRight.length;
            }
            else
            {
                _animationController.PlayEatLeft();

                time = _animationController._eatLeft.length;
            }
            
            // Requires the player object to carry a Keen component.
            player.GetEaten();
            
            StartCoroutine(WaitForAnimationEnd(time, true));
        }
    }

    IEnumerator WaitForAnimationEnd(float seconds, bool eating)
    {
        yield return new WaitForSeconds(seconds);

        _animationController.PlayIdle();

        // If patpat has eaten the player, return to the map

        if (eating)
        {
            // The life is taken only after the eat animation's delay has passed.
            GameManager.Instance.UpdateLives(-1);

            GameManager.Instance.ReturnToMap();
        }
    }
}
