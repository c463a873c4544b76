using UnityEngine;

/// <summary>
/// Positions the player on the overworld and spawns one level prefab at each marked location.
/// </summary>
public class MapManager : MonoBehaviour
{
    [SerializeField] private Transform[] _levelLocations;

    void Start()
    {
        // Once the player progresses to a map, the cards should reflect the remaining lives

        if (GameManager.Instance._currentLevelProfile != null)
        {
            // Only runs once a profile exists, so a map opened directly has no profile and keeps
            // the player's scene position.
            GameManager.Instance.ResetCards();

            // Place the main map to the correct positioning after progressing through a level, the exception is when a level is started normally from the main menu

            var position = GameManager.Instance.GameJustStarted() ? Vector3.zero : GameManager.Instance._currentLevelProfile.RespawnPosition;

            // Requires exactly one object tagged "Player" in the scene; if none exists this line
            // throws.
            GameObject.FindGameObjectWithTag("Player").transform.position = position;

            // The origin is for the first map after a start only; later maps use the level's
            // respawn point.
            GameManager.Instance.ResetGameJustStarted();
        }

        // Loop through each location on the map, this is the exact position corresponding to where each level will be placed

        foreach (Transform location in _levelLocations)
        {
            // Get the string following the location name, this corresponds to the level name, this string will match a level profile name
            string levelName = location.name.Substring(location.name.IndexOf("_") + 1, location.name.Length - (location.name.IndexOf("_") + 1));

            // Find the profile for the corresponding level
            LevelProfile profile = FindLevelProfile(levelName);

            // Instantiating the prefab spawns the level
            GameObject level = Instantiate(profile.Prefab, location.position, location.rotation);

            // The new instance is given the location as a parent so if the map is rotated, the level's position won't change compared to the map's environment

            level.transform.parent = location;

            // Requires the prefab to carry a LevelController. A location name that matches no
            // profile makes FindLevelProfile return null, and Instantiate above throws on it.
            level.GetComponent<LevelController>()._profile = profile;
        }
        
    }

    // For every level location found in the map, the name is used to find the level profile and so that the appropriate level prefab can be spawned

    // Arguments: The string ID corresponding to the scene and which in turn is in the name of the model on the map

    private LevelProfile FindLevelProfile(string levelName)
    {
        foreach (LevelProfile profile in GameManager.Instance._levelProfiles)
        {
            // Exact, case-sensitive match against the text after the first underscore. For
            // example, "Location_Level3" becomes "Level3", and a name with no underscore is used
            // whole.
            if (levelName == profile.Name)
            {
                return profile;
            }
        }

        // Callers above do not check for null.
        return null;
    }
}
