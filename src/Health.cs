/*
 * Tracks one character's hit points and plays its hit and death effects. Start takes the starting
 * health from the GameManager profile matching _charType and caches any EnemyStateMachine. Each
 * TakeDamage call either blinks every listed renderer white or, on the killing hit, dissolves the
 * renderers, disables colliders and stops the enemy or kills the player. After Keen's dissolve, a
 * life is lost and the game returns to the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Health : MonoBehaviour
{
    [SerializeField]
    private Enums.Characters _charType;

    [SerializeField]
    private int _health;

    // material for blinking when hit
    [SerializeField]
    private Renderer[] _renderers;

    [SerializeField]
    private Material _dissolveMat;

    [SerializeField]
    private GameObject _dissolvePrefab;

    private CharacterProfile _profile;

    private EnemyStateMachine _stateMachine;
    private AnimationController _animationController;

    // Each renderer's colour from before its first blink, so an overlapping blink restores it too.
    private Dictionary<Renderer, Color> _defaultColors = new Dictionary<Renderer, Color>();

    // Use this for initialization
    void Start()
    {
        // The enum's integer value indexes the profile list, so its order must match the
        // constructor's Yorp, Garg, Vorticon, Keen.
        _profile = GameManager.Instance._characterProfiles[(int)_charType];

        _health = _profile.Health;

        if (gameObject.GetComponent<EnemyStateMachine>() != null)
        {
            _stateMachine = gameObject.GetComponent<EnemyStateMachine>();
            _animationController = _stateMachine._animationController;

        }
    }

    public void TakeDamage()
    {
        _health--;

        // Only the hit that lands exactly on zero starts the dissolve; further hits take health
        // below zero and just blink.
        if (_health == 0)
        {
            StartCoroutine("Dissolve");

            if (gameObject.GetComponent<EnemyStateMachine>() != null)
            {
                _animationController.Stop();
                _stateMachine.StopAllCoroutines();

                _stateMachine._isDead = true;

                //destroy attached fx for char
                foreach (Transform child in transform)
                {
                    if (child.gameObject.tag == "Effect")
                    {
                        Destroy(child.gameObject);
                    }
                }

            }
            //death of player
            else
            {
                // Any object without an EnemyStateMachine is treated as the player and must carry
                // a Keen component.
                gameObject.GetComponent<Keen>().Kill();
            }

            foreach (Collider col in gameObject.GetComponentsInChildren<Collider>())
            {
                col.enabled = false;

            }


        }
        else
        {
            BlinkMaterial();
        }
    }

    private void BlinkMaterial()
    {
        foreach (Renderer renderer in _renderers)
        { 
        StartCoroutine(BlinkTimer(renderer));
        }
    }

    IEnumerator BlinkTimer(Renderer renderer)
    {
        // Storing the colour before the first blink stops a second hit within 0.2 seconds from
        // saving white as the colour to restore.
        if (!_defaultColors.ContainsKey(renderer)) _defaultColors[renderer] = renderer.material.color;
        Color defaultColor = _defaultColors[renderer];
        renderer.material.color = Color.white;

        yield return new WaitForSeconds(0.2f);

        renderer.material.color = defaultColor;

    }

    IEnumerator Dissolve()
    {
        float count = 0;

        foreach (Renderer renderer in _renderers)
        {
            renderer.material = _dissolveMat;
            //spawn a sparkley thing as they dissolve
            Instantiate(_dissolvePrefab, transform.position, Quaternion.identity);
        }

        // _Amount rises by half the elapsed time, so it reaches 1 after about two seconds. Only
        // the first renderer's value ends the loop, so _renderers needs at least one entry.
        while (_renderers[0].material.GetFloat("_Amount") < 1)
        {
            count += Time.deltaTime;

            foreach (Renderer renderer in _renderers)
            {
                renderer.material.SetFloat("_Amount", count / 2);
            }

            yield return null;
        }

        if (_charType.ToString() == "Keen")
        {
            //keen is dead
            GameManager.Instance.UpdateLives(-1);
            GameManager.Instance.ReturnToMap();

        }

    }
}
