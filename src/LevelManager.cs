using UnityEngine;

/// <summary>
/// Tracks how many of each of the six collectible kinds are left in the current level and switches
/// each kind's map icon once none remain.
/// </summary>
public class LevelManager : MonoBehaviour
{
    
    public LevelProfile _profile = null;

    // Variables to keep track of the number of each item remaining               

    [SerializeField] private int _lolly;

    [SerializeField] private int _pepsi;

    [SerializeField] private int _pizza;

    [SerializeField] private int _book;

    [SerializeField] private int _teddy;

    [SerializeField] private int _rayGun;

    // These Transforms refer to the comets around the map showing whether the corresponding item is collected

    [SerializeField] private Transform _lollyBase;

    [SerializeField] private Transform _pepsiBase;

    [SerializeField] private Transform _pizzaBase;

    [SerializeField] private Transform _bookBase;

    [SerializeField] private Transform _teddyBase;

    [SerializeField] private Transform _rayGunBase;

    void Start()
    {

        // In order to launch the level independently through Unity, a profile for a default level is used

        if (GameManager.Instance._currentLevelProfile == null)
        {
            // Index 2 is assumed to exist in the profile list; with fewer than three profiles this
            // line throws when a level scene is opened on its own.
            GameManager.Instance._currentLevelProfile = GameManager.Instance._levelProfiles[2]; 
        }

        // The profile currently played is found and the number of each item in the level is stored

        _profile = GameManager.Instance._currentLevelProfile;

        // The Items list order is fixed: lolly, pepsi, pizza, book, teddy, ray gun. A profile with
        // fewer than six entries throws here.
        _lolly = _profile.Items[0];

        _pepsi = _profile.Items[1];

        _pizza = _profile.Items[2];

        _book = _profile.Items[3];

        _teddy = _profile.Items[4];

        _rayGun = _profile.Items[5];

    }

    // This method is called when the player picks up an item

    public void UpdateItemCount(string tag)
    {
        // Update the total remaining amount of that item

        switch (tag)
        {
            // The tag strings must match the pickup objects' tags exactly; an unknown tag falls
            // through the switch and changes nothing.
            case "Lolly":
                // Counts are not clamped, so extra pickups drive them below zero, which still
                // shows the full icon.
                _lolly--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_lollyBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_lolly > 0)
                    {
                        // Called while items remain, so child 1 stays shown and child 0 stays
                        // hidden.
                        UpdateIcons(_lollyBase, false);
                    }
                    else
                    {
                        UpdateIcons(_lollyBase, true);
                    }
                }
                break;                               
            case "Pepsi":
                _pepsi--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_pepsiBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_pepsi > 0)
                    {
                        UpdateIcons(_pepsiBase, false);
                    }
                    else
                    {
                        UpdateIcons(_pepsiBase, true);
                    }
                }
                break;
            case "Pizza":
                _pizza--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_pizzaBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_pizza > 0) {
                        UpdateIcons(_pizzaBase, false);
                    } else {
                        UpdateIcons(_pizzaBase, true);
                    }
                }
                break;
            case "Book":
                _book--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_bookBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_book > 0)
                    {
                        UpdateIcons(_bookBase, false);
                    }
                    else
                    {
                        UpdateIcons(_bookBase, true);
                    }
                }
                break;
            case "Teddy":
                _teddy--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_teddyBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_teddy > 0)
                    {
                        UpdateIcons(_teddyBase, false);
                    }
                    else
                    {
                        UpdateIcons(_teddyBase, true);
                    }
                }
                break;
            // Ray gun pickups are tagged "Ammo", not "RayGun".
            case "Ammo":
                _rayGun--;
                // If the level is the main map no icon is displayed hence no animation plays out
                if (_rayGunBase != null)
                {
                    // If there are remaining items no change is made to the icon otherwise the full coloured icon is displayed
                    if (_rayGun > 0)
                    {
                        UpdateIcons(_rayGunBase, false);
                    }
                    else
                    {
                        UpdateIcons(_rayGunBase, true);
                    }
                }
                break;
        }
    }

    // Method to update the corresponding icon
    private void UpdateIcons(Transform iconBase, bool collectedAll)
    {
        // Set the icon depending on whether all items have been collected
        iconBase.GetChild(0).gameObject.SetActive(collectedAll);
        // Each icon base needs at least two children: child 0 is the full coloured icon and child
        // 1 is the uncollected one. They are always set to opposite states.
        iconBase.GetChild(1).gameObject.SetActive(!collectedAll);                                                   
    }
}
