/*
 * Shows the target for the current action. ShowAction activates and orients one child object, then
 * FixedUpdate lowers its alpha over a countdown and raises OnCompleteTime when the countdown
 * reaches zero. FadeGood and FadeBad stop that countdown, tint the target green or red, and start
 * a short fade (red also blinks). The fade ends by hiding the target and raising OnCompleteFade.
 * Both phases share _CurrentTarget and _ActionType, and FixedUpdate runs at most one of them per
 * step, with the countdown checked first.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour 
{
	//###################################################################################################
	//  PROPERTIES
	//###################################################################################################
	public delegate void CallbackTarget(ActionTypes actionType);
	/// <summary>
	/// Both callbacks receive the action type that was shown, so the caller can tell which target
	/// finished.
	/// </summary>
	public CallbackTarget OnCompleteTime { get; set; }
	public CallbackTarget OnCompleteFade { get; set; }

	//------------------
	public GameObject Arrow;
	public GameObject Turn;
	public GameObject Bomb;
	public GameObject Purplz;
	public GameObject Heart;
	public GameObject Triangle;
	public GameObject Zigzag;

	//FADE
	public float TimeToFade = 0.5f;
	
	//------------------
	private GameObject _CurrentTarget;
	private ActionTypes _ActionType;
	/// <summary>
	/// Makes the very first ShowAction display its target without starting the countdown.
	/// </summary>
	private bool _ItsFirst = true;
	/// <summary>
	/// Countdown span that maps to full alpha, set to half of the time passed to ShowAction.
	/// </summary>
	private float _TimeActionMax;
	private float _TimeAction;
	private float _TimeToFade;

	//------------------
	private bool _CanStart;
	private bool _CanFade;
	private bool _SwapFade;

	//###################################################################################################
	//  MONOBEHAVIOUR
	//###################################################################################################
	//=======================================
	private void Awake()
	{
		Arrow.SetActive(false);
		Turn.SetActive(false);
		Bomb.SetActive(false);
		Purplz.SetActive(false);
	}

	//=======================================
	private void FixedUpdate()
	{
		//TIME
		if(_CanStart)
		{
			_TimeAction -= Time.fixedDeltaTime;

			// Because _TimeActionMax is half the starting time, the ratio stays above 1 and is
			// clamped for the first half, then drops linearly. With timeAction 2, alpha stays 1
			// until 1 s has passed, is 0.5 at 1.5 s and 0 at 2 s.
			float timePercent = _TimeAction / _TimeActionMax;
			if(timePercent < 0)
			{
				timePercent = 0;
			}
			else if(timePercent > 1)
			{
				timePercent = 1;
			}

			//set transparency
			Color colorTmp = _CurrentTarget.renderer.material.color;
			colorTmp.a = timePercent;
			_CurrentTarget.renderer.material.color = colorTmp;

			//stop
			if(timePercent == 0)
			{
				// The clamp makes the ratio exactly 0 once time runs out, so this branch fires
				// once and ends the countdown.
				_CanStart = false;
				if(OnCompleteTime != null)
				{
					OnCompleteTime(_ActionType);
				}
			}
		}

		//FADE
		else if(_CanFade)
		{
			//fade
			if(_TimeToFade > 0)
			{
				_TimeToFade -= Time.fixedDeltaTime;

				// TimeToFade is divided only here, while _TimeToFade > 0, so a TimeToFade of 0
				// goes straight to the stop branch.
				float timePercent = _TimeToFade / TimeToFade;
				if(timePercent < 0)
				{
					timePercent = 0;
				}
				else if(timePercent > 1)
				{
					timePercent = 1;
				}

				if(_SwapFade)
				{
					// Toggling the active state every fixed step makes the red target blink while
					// it fades.
					_CurrentTarget.SetActive(!_CurrentTarget.activeSelf);
				}

				//set transparency
				Color colorTmp = _CurrentTarget.renderer.material.color;
				colorTmp.a = timePercent;
				_CurrentTarget.renderer.material.color = colorTmp;
			}

			//stop fade
			else if(_TimeToFade <= 0)
			{
				// Ends the fade hidden and with its color reset, whatever state the blinking left
				// it in.
				_CurrentTarget.SetActive(false);
				_CurrentTarget.renderer.material.color = new Color(255, 255, 255, 1);
				
				_CanFade = false;

				if(OnCompleteFade != null)
				{
					OnCompleteFade(_ActionType);
				}
			}
		}
	}

	//###################################################################################################
	//  PUBLIC
	//###################################################################################################
	//=======================================
	public void ShowAction(ActionTypes actionTypes, float timeAction)
	{
		//init fo show(no fade)
		_CanStart = false;

		_ActionType = actionTypes;
		_TimeAction = timeAction;
		// Half the time, so the target stays opaque for the first half of the countdown.
		_TimeActionMax = (_TimeAction * 0.5f);

		//SPECIAL
		if(actionTypes == ActionTypes.SPECIAL_HEART || actionTypes == ActionTypes.SPECIAL_ZIGZAG || actionTypes == ActionTypes.SPECIAL_TRIANGLE)
		{
			//fake sync to end animation of special picture
			_TimeAction += 0.5f;
			// Example: timeAction 2 becomes 2.5 with a span of 1.5, so alpha holds at 1 for 1 s
			// and reaches 0 at 2.5 s.
			_TimeActionMax += 0.5f;
		}

		switch(actionTypes)
		{
			case ActionTypes.ARROW_RIGHT: 
			_CurrentTarget = Arrow; 
			// Arrow angles are Euler z in degrees: 0 for right, 90 for top, 180 for left, and
			// negative values turn toward the bottom.
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_BOTTOM_RIGHT: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -45); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_BOTTOM: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -90); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_BOTTOM_LEFT: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -135); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_LEFT: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 180); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_TOP_LEFT: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 135); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_TOP: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_TOP_RIGHT: 
			_CurrentTarget = Arrow; 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 45); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_ROTATION_LEFT_RIGHT: 
			_CurrentTarget = Turn; 
			// A scale of -1 on x mirrors the Turn sprite for the opposite rotation direction.
			Turn.transform.localScale = new Vector3(1, 1, 1);
			Turn.SetActive(true); 
			break;

			case ActionTypes.ARROW_ROTATION_RIGHT_LEFT: 
			_CurrentTarget = Turn; 
			Turn.transform.localScale = new Vector3(-1, 1, 1);
			Turn.SetActive(true); 
			break;

			case ActionTypes.PURPLZ: 
			_CurrentTarget = Purplz; 
			Purplz.SetActive(true); 
			break;

			case ActionTypes.BOMB: 
			_CurrentTarget = Bomb; 
			Bomb.SetActive(true); 
			break;

			case ActionTypes.SPECIAL_HEART: 
			_CurrentTarget = Heart; 
			Heart.SetActive(true); 
			break;

			case ActionTypes.SPECIAL_ZIGZAG: 
			_CurrentTarget = Zigzag; 
			Zigzag.SetActive(true);
			break;

			case ActionTypes.SPECIAL_TRIANGLE: 
			_CurrentTarget = Triangle; 
			Triangle.SetActive(true);
			break;
		}

		//init color
		Color colorTmp = _CurrentTarget.renderer.material.color;
		// Restores opaque white, clearing any green or red tint and any faded alpha left by an
		// earlier fade.
		colorTmp.r = colorTmp.g = colorTmp.b = colorTmp.a = 1;
		_CurrentTarget.renderer.material.color = colorTmp;

		//start
		if(!_ItsFirst)
		{
			// Every call after the first starts the countdown.
			_CanStart = true;
		}
		else
		{
			_ItsFirst = false;
		}
	}

	//=======================================
	public void FadeGood()
	{
		//green
		_CurrentTarget.renderer.material.color = new Color(0, (255 - 26) / 255f, (64 + 28) / 255f, 1);

		//init fade
		_TimeToFade = TimeToFade;
		// Clearing _CanStart stops the countdown, so OnCompleteTime cannot fire for this target
		// once it fades.
		_CanStart = false;
		_SwapFade = false;
		_CanFade = true;
	}

	//=======================================
	public void FadeBad()
	{
		//red
		_CurrentTarget.renderer.material.color = new Color(255, 0, 0, 1);

		//init fade
		_TimeToFade = TimeToFade;
		_CanStart = false;
		// Unlike FadeGood, turns on blinking through _SwapFade.
		_SwapFade = true;
		_CanFade = true;
	}
}
