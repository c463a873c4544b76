/*
 * Holds game-wide state as a lazily created singleton. Lives, score, the extra-life threshold,
 * ammo, the pogo, four parts and four key cards sit in static fields. The instance owns the level,
 * ray gun, projectile and character profile lists, which the constructor builds. Items, enemies
 * and the player change the stats through UpdateValue, UpdateScore, UpdateAmmo and UpdateLives and
 * read them back through the getters. ReturnToMap makes sure a level profile is current before it
 * loads the Map scene.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// This is a plain class, not a MonoBehaviour, so the stats live in static fields and every
/// instance shares them, including one made with new instead of Instance.
/// </summary>
public class GameManager {

    //game stats
    private static int maxLives = 6;
    private static int lives = 3;
    private static int score;
    private static int extraLifeScore = 20000;
    private static int ammo = 0;

    private static bool hasPogo = false;
    private static bool hasPistol = true;
    
    /// <summary>
    /// The four parts start true here, but ResetGame sets them false, so their values before the
    /// first reset differ from those of a reset game.
    /// </summary>
    private static bool hasPart1 = true;
    private static bool hasPart2 = true;
    private static bool hasPart3 = true;
    private static bool hasPart4 = true;

    private static bool hasKeyCardYellow = false;
    private static bool hasKeyCardRed = false;
    private static bool hasKeyCardBlue = false;
    private static bool hasKeyCardGreen = false;

    /// <summary>
    /// StartGame reads this flag to pick which start flag to raise; nothing in this class sets it.
    /// </summary>
    public static bool hasRestarted = false;
    private bool _gameStartedForFirstTime;
    private bool _gameJustStarted;

    //profile lists
    public List<LevelProfile> _levelProfiles;
    public List<RayGunProfile> _rayGunProfiles;
    public List<ProjectileProfile> _projectileProfiles;
    public List<CharacterProfile> _characterProfiles;

    //current profiles
    public LevelProfile _currentLevelProfile; 
    public RayGunProfile _defaultRayGun;
    public ProjectileProfile _defaultProjectile;

    //character profiles
    public CharacterProfile _yorp;
    public CharacterProfile _garg;
    public CharacterProfile _vorticon;
    public CharacterProfile _keen;


    public RayGunProfile _currentRayGunProfile;

    private static GameManager _instance;

    public static GameManager Instance
    {
        get
        {
            // The first access runs the constructor, which calls Resources.Load, so it must happen
            // on Unity's main thread.
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }

    //sets all profiles to false, game to start defaults
    public void ResetGame()
    {
        // Restores the starting values; hasPistol, maxLives and the current level and ray gun
        // profiles are left as they are.
        lives = 3;
        score = 0;
        extraLifeScore = 20000;
        ammo = 0;

        hasPogo = false;

        hasPart1 = false;
        hasPart2 = false;
        hasPart3 = false;
        hasPart4 = false;

        hasKeyCardBlue = false;
        hasKeyCardGreen = false;
        hasKeyCardRed = false;
        hasKeyCardYellow = false;

        // Each level profile's own Reset runs after the stats are cleared, over the list the
        // constructor filled.
        foreach (LevelProfile level in _levelProfiles)
        {
            level.Reset();
        }
    }

    public void ResetCards()
    {
        hasKeyCardBlue = false;
        hasKeyCardGreen = false;
        hasKeyCardRed = false;
        hasKeyCardYellow = false;
    }

    /// <summary>
    /// hasRestarted decides which of the two flags is raised; both stay set until
    /// ResetGameJustStarted clears them, when the intro closes or the map has placed the player.
    /// </summary>
    public void StartGame()
    {
        if (!hasRestarted)
        {
            _gameStartedForFirstTime = true;
        }
        else
        {
            _gameJustStarted = true;
        }
        
    }

    public bool GameJustStarted()
    {
        return _gameJustStarted;
    }

    public bool GameStartedForFirstTime()
    {
        return _gameStartedForFirstTime;
    }
    public void ResetGameJustStarted()
    {
        _gameStartedForFirstTime = false;
        _gameJustStarted = false;
    }

    // Use this for initialization
    public GameManager()
    { 

        //instatiate profile lists
        _rayGunProfiles = new List<RayGunProfile>();
        _projectileProfiles = new List<ProjectileProfile>();
        _levelProfiles = new List<LevelProfile>();

        _defaultProjectile = new ProjectileProfile("Default", Resources.Load("Projectile_default") as GameObject, 30f);
        _defaultRayGun = new RayGunProfile("Default", 0.75f, _defaultProjectile);

        _rayGunProfiles.Add(_defaultRayGun);
        _currentRayGunProfile = _defaultRayGun;

        
        //make the character profiles
        _characterProfiles = new List<CharacterProfile>();

        // Health.Start casts its Enums.Characters value to index this list, so the insertion order
        // Yorp, Garg, Vorticon, Keen decides which profile each character gets; reordering these
        // Adds changes that mapping.
        _yorp = new CharacterProfile("Yorp", 1);
        _garg = new CharacterProfile("Garg", 1);
        _vorticon = new CharacterProfile("Vorticon", 4);
        _keen = new CharacterProfile("Keen", 1);


        _characterProfiles.Add(_yorp);
        _characterProfiles.Add(_garg);
        _characterProfiles.Add(_vorticon);
        _characterProfiles.Add(_keen);


        //make the level profiles
        _levelProfiles.Add(new LevelProfile("1_City", Resources.Load("Map_City") as GameObject, false, new Vector3(0.2632166f, -0.05244653f, -0.02958375f), 
            new List<int> { 21, 1, 1, 2, 0, 1 }));

        _levelProfiles.Add(new LevelProfile("1_Cave", Resources.Load("Map_Cave") as GameObject, false, new Vector3(0.386489f, -0.18515f, 0.390943f), 
            new List<int> { 0, 0, 0, 0, 0, 0 }));

        _levelProfiles.Add(new LevelProfile("2_City", Resources.Load("Map_City") as GameObject, false, new Vector3(-0.6176f, -0.4427f, 0.52018f), 
            new List<int> { 104, 12, 3, 2, 1, 1 }));

        _levelProfiles.Add(new LevelProfile("3_City", Resources.Load("Map_City") as GameObject, false, new Vector3(0.1449364f, -0.3270793f, 0.7002764f), 
            new List<int> { 46, 2, 2, 2, 0, 2 }));

        _levelProfiles.Add(new LevelProfile("2_Cave", Resources.Load("Map_Cave") as GameObject, false, new Vector3(-0.06991227f, -0.3960936f, 0.7705045f), 
            new List<int> { 0, 0, 0, 0, 0, 0 }));

        _levelProfiles.Add(new LevelProfile("4_City", Resources.Load("Map_City") as GameObject, false, new Vector3(0.2783617f, -0.6353862f, 0.8657386f), 
            new List<int> { 30, 14, 0, 0, 0, 0 }));

    }

    //update gamestate values via item tags
    public void UpdateValue(int index, int value)
    {
        // Item passes its ItemType as the index.
        if (index == (int)Item.ItemType.Points)
        {
            // For example, a score of 19,900 plus a 500 pickup gives 20,400, which reaches the
            // 20,000 threshold. The threshold then doubles to 40,000, and later to 80,000. One
            // call grants at most one life, even if a large value passes two thresholds.
            score += value;

            if (score >= extraLifeScore)
            {
                extraLifeScore += extraLifeScore;
                //make sure not to be at max lives 
                if (lives < maxLives)
                {
                    UpdateLives(1);
                    // An active object tagged Player with a Keen component must exist; otherwise
                    // the lookup returns null and this call throws.
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Keen>().Spawn1Up();
                }
            }
        }
        
        else if (index == (int)Item.ItemType.Ammo)
        {
            ammo += value;
            // Ammo is not clamped, so a negative value can take it below zero; hasPistol tracks
            // whether any ammo remains.
            if (ammo > 0) hasPistol = true;
            else hasPistol = false;
        }

        else if (index == (int)Item.ItemType.KeyCard)
        {
            // Values 1 and 2 set the yellow and red cards; any other value changes nothing.
            if (value == 1) hasKeyCardYellow = true; 
            if (value == 2) hasKeyCardRed = true; 
        }
        else if (index == (int)Item.ItemType.Part)
        {
            // Value 0 is the pogo and values 1 to 4 are the parts; other values are ignored.
            if (value == 0) hasPogo = true;
            if (value == 1) hasPart1 = true;
            if (value == 2) hasPart2 = true;
            if (value == 3) hasPart3 = true;
            if (value == 4) hasPart4 = true;
        }
    }

    public void UpdateScore(int pointsEarned)
    {
        score += pointsEarned;

        if (score >= extraLifeScore)
        {
            // Unlike the Points branch of UpdateValue, this path raises the threshold by a fixed
            // 1000: 20,000 becomes 21,000, then 22,000.
            extraLifeScore += 1000;
            //make sure not to be at max lives 
            if (lives < maxLives)
            {
                UpdateLives(1);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Keen>().Spawn1Up();
            }

        }
    }
    public void UpdateAmmo(int value)
    {
        ammo += value;
        if (ammo > 0) hasPistol = true;
        else hasPistol = false;
    }

    public int GetAmmo()
    {
        return ammo;
    }
    public void UpdateLives(int livesEarned)
    {
        // Lives are not clamped here; the score paths check maxLives before adding. The message is
        // logged only when lives lands exactly on 0.
        lives += livesEarned;

        if (lives == 0) Debug.Log("Game OVa");
    }

    public int CheckHighScore()
    {
        // GetInt yields 0 when no HighScore is stored. Only a strictly higher score is saved, so
        // the method returns the larger of this score and the previous record.
        int highScore = PlayerPrefs.GetInt("HighScore");

        if (score > highScore)
        {
            PlayerPrefs.SetInt("HighScore", score);
        }

        return PlayerPrefs.GetInt("HighScore");
    }
    public int GetScore()
    {
        return score;
    }

    public int GetExtraLifeScore()
    {
        return extraLifeScore;
    }
    public int GetMaxLives()
    {
        return maxLives;
    }
    public int GetLives()
    {
        return lives;
    }

    public bool GetPogo()
    {
        return hasPogo;
    }
    public bool GetPistol()
    {
        return hasPistol;
    }

    public bool GetPart1()
    {
        return hasPart1;
    }
    public bool GetPart2()
    {
        return hasPart2;
    }
    public bool GetPart3()
    {
        return hasPart3;
    }
    public bool GetPart4()
    {
        return hasPart4;
    }

    public bool GetKeyCard(int index)
    {
        // Index 0 is yellow, 1 red and 2 blue; any other index, negative ones included, falls
        // through to green.
        if (index == 0) return hasKeyCardYellow;
        if (index == 1) return hasKeyCardRed;
        if (index == 2) return hasKeyCardBlue;
        else
        return hasKeyCardGreen;
    }

    public void ReturnToMap()
    {
        //if before map starts (Keen spawns in another level), then set to 0
        if(_currentLevelProfile == null)
        {
            // With no level chosen yet, the first profile, "1_City", becomes current before the
            // Map scene loads.
            _currentLevelProfile = _levelProfiles[0];
        }

        Application.LoadLevel("Map");
    }
}
