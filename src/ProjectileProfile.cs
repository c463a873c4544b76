/*
 * A read-only record of a projectile's name, prefab and speed. The constructor sets all three, and
 * Projectile reads Speed from it.
 */
using UnityEngine;

public class ProjectileProfile
{
    private string _name;
    private GameObject _prefab;
    private float _speed;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    public GameObject Prefab
    {
        get
        {
            return _prefab;
        }
    }
    public float Speed
    {
        get
        {
            return _speed;
        }
    }

    public ProjectileProfile(string name, GameObject prefab, float speed)
    {
        _name = name;
        _prefab = prefab;
        _speed = speed;
    }
}
