/*
 * A read-only record of a ray gun's name, its reload time and the ProjectileProfile its shots use,
 * all set by the constructor. Guns built from one profile share that same reference.
 */
using UnityEngine;

public class RayGunProfile
{
    private string _name;
    private float _reloadTime;
    private ProjectileProfile _projProfile;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    public float ReloadTime
    {
        get
        {
            return _reloadTime;
        }
    }
    public ProjectileProfile ProjProfile
    {
        get
        {
            return _projProfile;
        }
    }

    public RayGunProfile(string name, float reloadTime, ProjectileProfile projProfile)
    {
        _name = name;
        _reloadTime = reloadTime;
        _projProfile = projProfile;
    }
}
