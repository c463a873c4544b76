/*
 * Drives an in-game overlay with pause, ship-parts and intro/outro panels, shown through Animator
 * triggers and filled from GameManager's state. Start spawns five TextMesh labels from one
 * Resources prefab, parents each to an anchor transform, then fills the icons and opens the intro
 * on a first start. Update turns Pause and Fire1 presses into ToggleMenu calls, and ToggleMenu
 * opens or closes a panel, slows time on open and rewrites label sizes and text for that panel.
 * DisplayIcons mirrors lives, weapons, parts and key cards by toggling children of anchor
 * transforms. ToggleMenu clears _canSwitch on every call and nothing in this class sets it true
 * again, so input stays blocked until it is set from outside.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseMenu : MonoBehaviour {


	/// <summary>
	/// Which panel is open; ToggleMenu reads the flag for the requested type to choose between
	/// opening and closing.
	/// </summary>
	[SerializeField] private bool _pauseMenuUp;
	[SerializeField] private bool _partMenuUp;
	/// <summary>
	/// Input gate checked by Update; public so other components can re-enable it after ToggleMenu
	/// clears it.
	/// </summary>
	public bool _canSwitch = true;
	[SerializeField] private bool _introMenuUp;
	[SerializeField] private bool _outroMenuUp;

	[SerializeField] private GameObject _pauseMenu;
	/// <summary>
	/// Life icons gathered in Start; DisplayIcons indexes it by life number, so it needs at least
	/// GetMaxLives entries.
	/// </summary>
	private List<GameObject> _keenIcons;
	/// <summary>
	/// Anchors for the spawned labels; each label is parented to its anchor with zeroed local
	/// position and rotation.
	/// </summary>
	[SerializeField] private Transform _textScoreBase;
	[SerializeField] private Transform _textExtraBase;
	[SerializeField] private Transform _textAmmoBase;
	[SerializeField] private Transform _textPartsBase;
	[SerializeField] private Transform _textKeenBase;

	private GameObject _textAmmo;
	private GameObject _textKeen;
	private GameObject _textExtra;
	private GameObject _textParts;
	private GameObject _textScore;
	
	private TextMesh _textAmmoText;
	private TextMesh _textPartsText;
	private TextMesh _textKeenText;
	private TextMesh _textExtraText;
	private TextMesh _textScoreText;

	/// <summary>
	/// Each anchor has two children used by DisplayIcons: index 0 is shown when the item is owned,
	/// index 1 when it is not.
	/// </summary>
	[SerializeField] private Transform _pogoBase;
	[SerializeField] private Transform _pistolBase;

	[SerializeField] private Transform _part1Base;
	[SerializeField] private Transform _part2Base;
	[SerializeField] private Transform _part3Base;
	[SerializeField] private Transform _part4Base;

	[SerializeField] private Transform _keyCardYellowBase;
	[SerializeField] private Transform _keyCardRedBase;
	[SerializeField] private Transform _keyCardBlueBase;
	[SerializeField] private Transform _keyCardGreenBase;
	/// <summary>
	/// Update lets Fire1 act on the ship only while _inShipRange is true; _hasAllParts picks the
	/// outro over the parts panel.
	/// </summary>
	public bool _inShipRange;
	public bool _hasAllParts;
	/// <summary>
	/// Set by Outro; makes the intro panel show end-of-game text, and makes Pause reload Bootloader
	/// after closing it.
	/// </summary>
	public bool _readyForOutro;
	[SerializeField] private Ship _ship;


	private Animator _animator;
	

	/// <summary>
	/// Fetched in Awake so the Animator is ready before Start calls ToggleMenu for the intro.
	/// </summary>
	void Awake(){
		_animator = GetComponent<Animator>();
	}
	void Start () {
		


		// ToggleMenu lowers timeScale to 0.001 on open and does not raise it on close, and
		// timeScale carries across scene loads, so the scene starts at normal speed here.
		Time.timeScale = 1;

		_keenIcons = new List<GameObject>();
		
		// Every child of menu1Arm whose name contains "keen" but not "BG" is a life icon, in
		// hierarchy order, so sibling order decides which icon stands for which life.
		foreach (Transform child in _pauseMenu.transform.Find("menu1Arm")) {
			if (child.name.Contains("keen") && !child.name.Contains("BG")) {
				_keenIcons.Add(child.gameObject);
			}
		}

		string path =  "Menu1_Text";
		Vector3 shrinkSize = Vector3.one;
		Vector3 shrinkSize2 = Vector3.one;

		// On a first start the score and extra labels get the narrower scales the intro panel
		// uses; otherwise they stay at one.
		if (GameManager.Instance.GameStartedForFirstTime()) {
			shrinkSize = new Vector3(0.4525055f, 0.4280336f, 1);
			shrinkSize2 = new Vector3(0.5625f, 0.39847f, 1);
		}
		

		_textParts = Instantiate(Resources.Load(path), _textPartsBase.position, Quaternion.identity) as GameObject;
		_textParts.transform.parent = _textPartsBase;
		_textParts.transform.localPosition = Vector3.zero;
		_textParts.transform.localEulerAngles = Vector3.zero;
		// The parts and keen labels keep these fixed scales; only the intro and outro branches set
		// them again.
		_textParts.transform.localScale = new Vector3(0.5294114f, 1.214275f, 1);
		_textPartsText = _textParts.GetComponent<TextMesh>();

		_textKeen = Instantiate(Resources.Load(path), _textKeenBase.position, Quaternion.identity) as GameObject;
		_textKeen.transform.parent = _textKeenBase;
		_textKeen.transform.localPosition = Vector3.zero;
		_textKeen.transform.localEulerAngles = Vector3.zero;
		_textKeen.transform.localScale = new Vector3(0.4900988f, 1.260665f, 1);
		_textKeenText = _textKeen.GetComponent<TextMesh>();

		_textAmmo = Instantiate(Resources.Load(path), _textAmmoBase.position, Quaternion.identity) as GameObject;
		_textAmmo.transform.parent = _textAmmoBase;
		_textAmmo.transform.localPosition = Vector3.zero;
		_textAmmo.transform.localEulerAngles = Vector3.zero;
		_textAmmo.transform.localScale = Vector3.one;
		_textAmmoText = _textAmmo.GetComponent<TextMesh>();

		_textExtra = Instantiate(Resources.Load(path), _textExtraBase.position, Quaternion.identity) as GameObject;
		_textExtra.transform.parent = _textExtraBase;
		_textExtra.transform.localPosition = Vector3.zero;
		_textExtra.transform.localEulerAngles = Vector3.zero;
		_textExtra.transform.localScale = shrinkSize2;
		_textExtraText = _textExtra.GetComponent<TextMesh>();

		_textScore = Instantiate(Resources.Load(path), _textScoreBase.position, Quaternion.identity) as GameObject;
		_textScore.transform.parent = _textScoreBase;
		_textScore.transform.localPosition = Vector3.zero;
		_textScore.transform.localEulerAngles = Vector3.zero;
		_textScore.transform.localScale = shrinkSize;
		_textScoreText = _textScore.GetComponent<TextMesh>();

		

		// Runs after the labels exist, since DisplayIcons writes to them.
		DisplayIcons();

		if (GameManager.Instance.GameStartedForFirstTime()) {
			ToggleMenu("INTRO");
		}
	}
	
	void Update () {
		// Pause is ignored while the parts panel is up, so that panel is closed only by another
		// Fire1 press.
		if (Input.GetButtonDown("Pause") && _canSwitch && !_partMenuUp) {
			if (_introMenuUp) {
				ToggleMenu("INTRO");
				
				// With outro text showing, Pause closes the panel, sets GameManager.hasRestarted
				// and reloads the Bootloader scene.
				if (_readyForOutro) {
					GameManager.hasRestarted = true;
					Application.LoadLevel("Bootloader");
				}
			} else {
				ToggleMenu("PAUSE");
			}

		}

		// Fire1 is ignored while the pause panel is up.
		if (Input.GetButtonDown("Fire1") && _canSwitch && !_pauseMenuUp && _inShipRange) {
			if (_hasAllParts) {
				if (_ship != null) {
					_ship.PlayOutro();
				}
			} else {
				ToggleMenu("SHIP");
			}
		}
	}

	/// <summary>
	/// PAUSE and SHIP have their own branches; any other string reaches the intro branches. A type
	/// opens when its flag is false and closes otherwise, so with _pauseMenuUp false a PAUSE call
	/// slows time, sets the flag and fires menuIn, and the next PAUSE call clears it and fires off.
	/// </summary>
	public void ToggleMenu(string type) {
		if ((!_pauseMenuUp && type=="PAUSE") || (!_partMenuUp && type=="SHIP") || (!_introMenuUp && type=="INTRO")) {
			// Time is slowed to 0.001 rather than 0 while a panel is open.
			Time.timeScale = 0.001f;
			DisplayIcons();
			if (type == "PAUSE") {
				_pauseMenuUp = true;
				_animator.SetTrigger("menuIn");
			} else if (type == "SHIP") {
				_partMenuUp = true;
				_animator.SetTrigger("shipIn");

			} else {
				_introMenuUp = true;
				_animator.SetTrigger("introIn");
			}



		} else {
			if (type == "PAUSE") {
				_pauseMenuUp = false;
				_animator.SetTrigger("off");
			} else if (type == "SHIP") {
				_partMenuUp = false;
				_animator.SetTrigger("off");

			} else {
				_introMenuUp = false;
				_animator.SetTrigger("off");
				// Called only when the intro panel closes.
				GameManager.Instance.ResetGameJustStarted();
			}
		}

		// Labels are rewritten by type after the flag change, whether the panel opened or closed.
		if (type == "SHIP") {
			_textScoreText.characterSize = 0.13f;
			_textExtraText.characterSize = 0.13f;
			_textPartsText.characterSize = 0.13f;
			_textKeenText.characterSize = 0.13f;

			// The ship panel blanks all five labels.
			_textScoreText.text = "";
			_textExtraText.text = "";
			_textPartsText.text = "";
			_textKeenText.text = "";
			_textAmmoText.text = "";
		} else if (type == "INTRO") {
			_textScore.transform.localScale = new Vector3(0.4525055f, 0.4280336f, 1);
			_textExtra.transform.localScale = new Vector3(0.5625f, 0.39847f, 1);
			_textKeen.transform.localScale = new Vector3(0.4900988f, 1.260665f, 1);
			_textParts.transform.localScale = new Vector3(0.5294114f, 1.214275f, 1);

			if (_readyForOutro) {
				// CheckHighScore runs before the labels are written, and its return value is shown
				// as the high score.
				int highscore = GameManager.Instance.CheckHighScore();
				_textScoreText.characterSize = 0.22f;
				_textExtraText.characterSize = 0.22f;
				_textPartsText.characterSize = 0.22f;
				_textKeenText.characterSize = 0.22f;

				_textScoreText.text = "Your score: " + GameManager.Instance.GetScore();
				_textExtraText.text = "High score: " + highscore;
				_textPartsText.text = "Thanks for playing :D";
				_textKeenText.text = "Hit SPACE to restart the game.";
			} else {
				_textScoreText.characterSize = 0.13f;
				_textExtraText.characterSize = 0.13f;
				_textPartsText.characterSize = 0.13f;
				_textAmmoText.characterSize = 0.13f;

				_textScoreText.text = "Welcome to Keen 2.5D, a Commander Keen fan project.";
				_textExtraText.text = "Arrow keys to move, Z to pogo, X to jump, and C to shoot.";
				_textPartsText.text = "Press SPACE to pause, and to close this pop up.";
				_textKeenText.text = "To enter a level, approach the level and hit C.";
				_textAmmoText.text = "";
				
			}
		} else {
			// PAUSE calls, open or close, reset scales to one and show live score, extra-life
			// score and ammo.
			_textAmmo.transform.localScale = Vector3.one;
			_textScore.transform.localScale = Vector3.one;
			_textExtra.transform.localScale = Vector3.one;
			_textScoreText.characterSize = 0.22f;
			_textExtraText.characterSize = 0.22f;
			_textPartsText.characterSize = 0.22f;
			_textAmmoText.characterSize = 0.22f;

			_textPartsText.text = "";
			_textKeenText.text = "";
			_textScoreText.text = GameManager.Instance.GetScore().ToString();
			_textExtraText.text = GameManager.Instance.GetExtraLifeScore().ToString();
			_textAmmoText.text = GameManager.Instance.GetAmmo().ToString();
		}
		
		// Cleared after every call, including closes.
		_canSwitch = false;
	}

	/// <summary>
	/// The flag is set first so DisplayIcons and ToggleMenu pick the end-of-game text; if the intro
	/// panel is already up, this call closes it instead.
	/// </summary>
	public void Outro() {
		_readyForOutro = true;
		DisplayIcons();
		ToggleMenu("INTRO");
	}


	/// <summary>
	/// Shows the first GetLives icons of GetMaxLives; with max 5 and 3 lives, icons 0 to 2 are
	/// active and 3 to 4 hidden, and lives above max show all icons.
	/// </summary>
	private void DisplayIcons() {
		for (int i=0; i<GameManager.Instance.GetMaxLives(); i++) {
			if (i < GameManager.Instance.GetLives()) {
				_keenIcons[i].SetActive(true);
			} else {
				_keenIcons[i].SetActive(false);
			}
		}

		GameManager.Instance.UpdateAmmo(0);

		// Three cases: first start sizes only, end-of-game text, or the normal live numbers.
		if (GameManager.Instance.GameStartedForFirstTime()) {
			_textScoreText.characterSize = 0.13f;
			_textExtraText.characterSize = 0.13f;
			_textPartsText.characterSize = 0.13f;
			_textKeenText.characterSize = 0.13f;
		} else if (_readyForOutro) {
			_textScore.transform.localScale = new Vector3(0.4525055f, 0.4280336f, 1);
			_textExtra.transform.localScale = new Vector3(0.5625f, 0.39847f, 1);
			_textKeen.transform.localScale = new Vector3(0.4900988f, 1.260665f, 1);
			_textParts.transform.localScale = new Vector3(0.5294114f, 1.214275f, 1);
			_textScoreText.characterSize = 0.22f;
			_textExtraText.characterSize = 0.22f;
			_textPartsText.characterSize = 0.22f;
			_textKeenText.characterSize = 0.22f;
			_textScoreText.text = "Your score: " + GameManager.Instance.GetScore();
			_textExtraText.text = "High score: ";
			_textPartsText.text = "Thanks for playing :D";
			_textKeenText.text = "Hit SPACE to restart the game.";
		} else {
			_textScoreText.characterSize = 0.22f;
			_textExtraText.characterSize = 0.22f;
			_textPartsText.characterSize = 0.22f;
			_textAmmo.transform.localScale = Vector3.one;
			_textScore.transform.localScale = Vector3.one;
			_textExtra.transform.localScale = Vector3.one;
			_textPartsText.text = "";
			_textKeenText.text = "";
			_textScoreText.text = GameManager.Instance.GetScore().ToString();
			_textExtraText.text = GameManager.Instance.GetExtraLifeScore().ToString();
			_textAmmoText.text = GameManager.Instance.GetAmmo().ToString();
		}

		
		// Child 0 is active exactly when the item is owned and child 1 exactly when it is not, so
		// one of the pair is always showing.
		_pogoBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPogo());
		_pogoBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPogo());
		_pistolBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPistol());
		_pistolBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPistol());

		_part1Base.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPart1());
		_part1Base.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPart1());
		_part2Base.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPart2());
		_part2Base.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPart2());
		_part3Base.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPart3());
		_part3Base.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPart3());
		_part4Base.GetChild(0).gameObject.SetActive(GameManager.Instance.GetPart4());
		_part4Base.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetPart4());

		// Key card indices 0 to 3 map to the yellow, red, blue and green anchors.
		_keyCardYellowBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetKeyCard(0));
		_keyCardYellowBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetKeyCard(0));
		_keyCardRedBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetKeyCard(1));
		_keyCardRedBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetKeyCard(1));
		_keyCardBlueBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetKeyCard(2));
		_keyCardBlueBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetKeyCard(2));
		_keyCardGreenBase.GetChild(0).gameObject.SetActive(GameManager.Instance.GetKeyCard(3));
		_keyCardGreenBase.GetChild(1).gameObject.SetActive(!GameManager.Instance.GetKeyCard(3));
		
	}
}
