using UnityEngine;

/// <summary>
/// Level marker on the map: while the player stands in its trigger, Fire1 makes its profile current
/// and loads the level, unless the level is already completed or the game is paused.
/// </summary>
public class LevelController : MonoBehaviour
{
    public LevelProfile _profile;

    private bool _playerInRange;

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            _playerInRange = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            _playerInRange = false;
        }
    }

    private void Update()
    {
        if (_playerInRange && Input.GetButtonDown("Fire1") && !_profile.Completed && Time.timeScale >= 1)
        {
            GameManager.Instance._currentLevelProfile = _profile;
            Application.LoadLevel(_profile.Name);
        }
    }
}
