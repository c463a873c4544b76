/*
 * Wraps one legacy Animation component behind named play calls for idle, move, jump, land, charge,
 * eat, stun and death clips, most in left and right variants. Each Play method reads that clip's
 * inspector-set transition: PLAY_INSTANTLY switches at once with Animation.Play, and any other
 * value cross-fades over that clip's own fade length. Clips are looked up in the Animation
 * component by clip name, so every assigned clip must also be in that component's clip list. Speed
 * setters and length accessors let callers such as EnemyStateMachine scale loops and time their
 * waits to clip lengths.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
	#region Inspector Variables
	/// <summary>
	/// Every Play, CrossFade, Stop and speed call goes to this component, so it must be assigned.
	/// </summary>
	[SerializeField] private  Animation     _animation;
	
	[Header("Animation Clips")]
	[SerializeField] private AnimationClip  _idleLeft;
	[SerializeField] private AnimationClip  _idleRight;
	[SerializeField] private AnimationClip  _moveLeft;
	[SerializeField] private AnimationClip  _moveRight;
	/// <summary>
	/// Only the jump clips are checked for null before use; every other Play method reads its
	/// clip's name directly, so those clips must be assigned before they are played.
	/// </summary>
	[SerializeField] private AnimationClip  _jumpLeft;
	[SerializeField] private AnimationClip  _jumpRight;
	[SerializeField] private AnimationClip  _landLeft;
	[SerializeField] private AnimationClip  _landRight;
	[SerializeField] private AnimationClip  _chargeLeft;
	[SerializeField] private AnimationClip	_chargeRight;
	[SerializeField] private AnimationClip  _eatLeft;
	[SerializeField] private AnimationClip  _eatRight;
    [SerializeField] private AnimationClip  _stun;
    [SerializeField] private AnimationClip  _deathRight;

	[Header("Transitions")]
	[SerializeField] private Enums.AnimationTransitions _idleLeftTransition;
	[SerializeField] private Enums.AnimationTransitions _idleRightTransition;
	[SerializeField] private Enums.AnimationTransitions _moveLeftTransition;
	[SerializeField] private Enums.AnimationTransitions _moveRightTransition;
	[SerializeField] private Enums.AnimationTransitions _jumpLeftTransition;
	[SerializeField] private Enums.AnimationTransitions _jumpRightTransition;
	[SerializeField] private Enums.AnimationTransitions _landLeftTransition;
	[SerializeField] private Enums.AnimationTransitions _landRightTransition;
	[SerializeField] private Enums.AnimationTransitions _chargeRightTransition;
	[SerializeField] private Enums.AnimationTransitions _chargeLeftTransition;
	[SerializeField] private Enums.AnimationTransitions	_eatLeftTranisition;
	[SerializeField] private Enums.AnimationTransitions	_eatRightTranisition;
	[SerializeField] private Enums.AnimationTransitions _stunTransition;
	[SerializeField] private Enums.AnimationTransitions _deathRightTransition;

	[Header("CrossFade Lenghts")]
	[SerializeField] private float _idleLeftCrossfadeLength;
	[SerializeField] private float _idleRightCrossfadeLength;
	[SerializeField] private float _moveLeftCrossfadeLength;
	[SerializeField] private float _moveRightCrossfadeLength;
	[SerializeField] private float _jumpLeftCrossfadeLength;
	[SerializeField] private float _jumpRightCrossfadeLength;
	[SerializeField] private float _landLeftCrossfadeLength;
	[SerializeField] private float _landRightCrossfadeLength;
	[SerializeField] private float _chargeLeftCrossfadeLength;
	[SerializeField] private float _chargeRightCrossfadeLength;
	[SerializeField] private float _eatLeftCrossfadeLength;
	[SerializeField] private float	_eatRightCrossfadeLength;
	[SerializeField] private float _stunCrossfadeLength;
	[SerializeField] private float _deathRightCrossfadeLength;
	#endregion

	#region Accessors
	/// <summary>
	/// EnemyStateMachine checks this for null to decide whether landing, rather than a timer,
	/// triggers the next state.
	/// </summary>
	public AnimationClip LandClip {
		get {
			return _landLeft;
		}
	}
	/// <summary>
	/// Clip length in seconds at normal speed; it does not change with any speed set here.
	/// </summary>
	public float StunAnimLength {
		get {
			return _stun.length;
		}
	}
	/// <summary>
	/// Taken from the left land clip only, and used as the wait after landing in either direction.
	/// </summary>
	public float LandAnimLength {
		get {
			return _landLeft.length;
		}
	}
	/// <summary>
	/// Like LandAnimLength, this is taken from the left clip only.
	/// </summary>
	public float EatAnimLength {
		get {
			return _eatLeft.length;
		}
	}

	#endregion

	#region Animation Controller Methods
	public void	Stop() {
		_animation.Stop ();
	}
	/// <summary>
	/// Sets the speed of both move states together; for example 2 plays them twice as fast and 0.5
	/// at half speed.
	/// </summary>
	public void MovementAnimSpeed(float speed) {
		_animation [_moveLeft.name].speed = speed;
		_animation [_moveRight.name].speed = speed;
	}
	/// <summary>
	/// Same as MovementAnimSpeed, for the two charge states.
	/// </summary>
	public void ChargeAnimSpeed(float speed) {
		_animation [_chargeLeft.name].speed = speed;
		_animation [_chargeRight.name].speed = speed;
	}
	/// <summary>
	/// The pattern every Play method follows: an instant switch or a cross-fade, chosen by the
	/// clip's transition setting.
	/// </summary>
	public void PlayIdleLeft() {
		if (_idleLeftTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_idleLeft.name);
		}
		else {
			_animation.CrossFade (_idleLeft.name, _idleLeftCrossfadeLength);
		}
	}
	public void PlayIdleRight() {
		if (_idleRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_idleRight.name);
		}
		else {
			_animation.CrossFade (_idleRight.name, _idleRightCrossfadeLength);
		}
	}
	public void PlayMoveLeft() {
		if (_moveLeftTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_moveLeft.name);
		}
		else {
			_animation.CrossFade (_moveLeft.name, _moveLeftCrossfadeLength);
		}
	}
	public void PlayMoveRight() {
		if (_moveRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_moveRight.name);
		}
		else {
			_animation.CrossFade (_moveRight.name, _moveRightCrossfadeLength);
		}
	}
	/// <summary>
	/// Does nothing when no left jump clip is assigned, so callers without a jump animation can
	/// still call it safely each step.
	/// </summary>
	public void PlayJumpLeft() {
		if (_jumpLeft != null) {
			if (_jumpLeftTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
				_animation.Play (_jumpLeft.name);
			}
			else {
				_animation.CrossFade (_jumpLeft.name, _jumpLeftCrossfadeLength);
			}
		}
	}
	/// <summary>
	/// Same null guard as PlayJumpLeft, for the right clip.
	/// </summary>
	public void PlayJumpRight() {
		if (_jumpRight != null) {
			if (_jumpRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
				_animation.Play (_jumpRight.name);
			}
			else {
				_animation.CrossFade (_jumpRight.name, _jumpRightCrossfadeLength);
			}
		}
	}
	public void PlayLandRight() {
		if (_landRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_landRight.name);
		}
		else {
			_animation.CrossFade (_landRight.name, _landRightCrossfadeLength);
		}
	}
	public void PlayLandLeft() {
		if (_landLeftTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_landLeft.name);
		}
		else {
			_animation.CrossFade (_landLeft.name, _landLeftCrossfadeLength);
		}
	}
	public void PlayChargeLeft() {
		if (_chargeLeftTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_chargeLeft.name);
		}
		else {
			_animation.CrossFade (_chargeLeft.name, _chargeLeftCrossfadeLength);
		}
	}
	public void PlayChargeRight() {
		if (_chargeRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_chargeRight.name);
		}
		else {
			_animation.CrossFade (_chargeRight.name, _chargeRightCrossfadeLength);
		}
	}
	public void PlayEatRight() {
		if (_eatRightTranisition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_eatRight.name);
		}
		else {
			_animation.CrossFade (_eatRight.name, _eatRightCrossfadeLength);
		}
	}
	public void PlayEatLeft() {
		if (_eatLeftTranisition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_eatLeft.name);
		}
		else {
			_animation.CrossFade (_eatLeft.name, _eatLeftCrossfadeLength);
		}
	}
	/// <summary>
	/// There is only a right-facing death clip, so this plays the same animation whichever way the
	/// character faces.
	/// </summary>
	public void PlayDeathRight() {
		if ( _deathRightTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {

			_animation.Play (_deathRight.name);
		} else {
			_animation.CrossFade (_deathRight.name, _deathRightCrossfadeLength);
		}
	}
	/// <summary>
	/// Stun has a single clip for both directions.
	/// </summary>
	public void PlayStun() {
		if (_stunTransition == Enums.AnimationTransitions.PLAY_INSTANTLY) {
			_animation.Play (_stun.name);
		} else {
			_animation.CrossFade(_stun.name, _stunCrossfadeLength);
		}
	}
	#endregion
}
