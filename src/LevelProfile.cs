using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data class for one level. Only the completed flag can change after construction.
/// </summary>
public class LevelProfile
{

    // Variables to identify the level and its necessary components upon launch

    private string _name;

    private GameObject _prefab;

    private bool _completed;

    private Vector3 _respawnPosition;

    private List<int> _items;

    // Getter methods to retrieve from level manager

    public string Name {
        get { return _name; }
    }

    public GameObject Prefab {
        get { return _prefab; }
    }

    public bool Completed {
        get { return _completed; }
    }

    public Vector3 RespawnPosition {
        get { return _respawnPosition; }
    }

    /// <summary>
    /// Returns the list itself, so changes made by callers affect the profile. LevelManager reads
    /// six counts from it by index.
    /// </summary>
    public List<int> Items {
        get { return _items; }
    }

    // Constructor to create new profiles for each level

    public LevelProfile(string name, GameObject prefab, bool completed, Vector3 respawnPosition, List<int> items)
    {
        _name = name;

        _prefab = prefab;

        _completed = completed;

        _respawnPosition = respawnPosition;

        _items = items;
    }

    // Method to set the specific profile's completed boolean value to true

    public void CompleteLevel()
    {
        // Completion stays set until Reset is called.
        _completed = true;
    }

    // Method to set the profile's completed boolean value to false

    public void Reset()
    {
        _completed = false;
    }
}
