/*
 * Moves a fired shot along its local right axis at its profile's speed. On touching a Solid or
 * Enemy trigger, it spawns a random hit effect and destroys itself. Populate must run before
 * Start, which reads the profile's speed. On an Enemy hit, the shot gathers every Enemy-tagged
 * collider within 2 units and damages one of them at random, so the damage may land on a neighbour
 * rather than on the enemy touched.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private ProjectileProfile _profile;

    [SerializeField]
    private Vector3 _direction;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private GameObject[] _hitEffects;

    private Vector3 _startPosition;
    private Vector3 _effectPosition;
    private Vector3 _effectRotation;

    private Keen _keen;

    private List<Health> _enemiesHit;

    private bool _enemyChosen;

    public void Populate(ProjectileProfile profile)
    {
        _profile = profile;
    }

    private void Start()
    {
        // Needs an object tagged Player with a Keen component; copying its model rotation now
        // makes the effect face the way Keen faced when the shot was fired.
        _keen = GameObject.FindGameObjectWithTag("Player").GetComponent<Keen>();
        _effectRotation = _keen._modelRotation;
        _startPosition = transform.position;
        _speed = _profile.Speed;
        _enemiesHit = new List<Health>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.right * _speed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Solid")
        {
            SpawnHitEffect(col, transform.position);
            Destroy(this.gameObject);
        }
        else if (col.gameObject.tag == "Enemy")
        {
            Collider[] colliders = Physics.OverlapSphere(transform.position, 2f);
            bool yorpHit = false;
            foreach (Collider c in colliders)
            {
                if (c.tag == "Enemy")
                {
                    _enemiesHit.Add(c.gameObject.GetComponent<Health>());
                }
            }

            // Destroy takes effect only at the end of the frame, so more trigger entries can still
            // arrive; the flag limits damage to one enemy per shot.
            if (!_enemyChosen)
            {
                ChooseEnemy(col, yorpHit);
            }
        }
    }

    private void ChooseEnemy(Collider col, bool yorp)
    {
        _enemyChosen = true;
        _enemiesHit[Random.Range(0, _enemiesHit.Count)].TakeDamage();
        SpawnHitEffect(col, transform.position);
        Destroy(gameObject);
    }

    private void SpawnHitEffect(Collider col, Vector3 point)
    {
        if (col.GetType() == typeof(BoxCollider))
        {
            // On a box, the effect sits on the face the shot came from: travel toward -x puts it
            // at bounds.max.x. With no x travel, Keen's facing decides.
            if (_startPosition.x > transform.position.x)
            {
                _effectPosition = new Vector3(col.bounds.max.x, transform.position.y, transform.position.z);
            }
            else if (_startPosition.x < transform.position.x)
            {
                _effectPosition = new Vector3(col.bounds.min.x, transform.position.y, transform.position.z);
            }
            else
            {
                if (_keen._modelRotation.y == 90f)
                {
                    _effectPosition = new Vector3(col.bounds.max.x, transform.position.y, transform.position.z);
                }
                else
                {
                    _effectPosition = new Vector3(col.bounds.min.x, transform.position.y, transform.position.z);
                }
            }
        }
        else
        {
            _effectPosition = point;
        }

        Instantiate(_hitEffects[Random.Range(0, _hitEffects.Length)], _effectPosition, Quaternion.Euler(_effectRotation));
    }
}
