using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Engine class
/// </summary>
public class Engine : MonoBehaviour
{
	#region Enums

	/// <summary>
	/// Gestures
	/// </summary>
	public string ActionRight = "R";
	/// <summary>
	/// These strings are both the pattern tokens in Patterns and the gesture names registered with
	/// MouseGesture; an empty value removes the action from random selection.
	/// </summary>
	public string ActionBottomRight = "BR";
	public string ActionBottom = "B";
	public string ActionBottomLeft = "BL";
	public string ActionLeft = "L";
	public string ActionTopLeft = "TL";
	public string ActionTop = "T";
	public string ActionTopRight = "TR";
	public string ActionRotationLeftRight = "0LR";
	public string ActionRotationRightLeft = "0RL";
	public string ActionPurplz = "Purplz";
	public string ActionBomb = "Bomb";
	public string ActionRandom = "*";
	public string ActionNone = "-";
	public string ActionSpecial = "^";
	public string ActionSpecialTriangle = "Triangle";
	public string ActionSpecialZigZag = "Zigzag";
	public string ActionSpecialHeart = "Heart";

	#endregion

	#region Params

	/// <summary>
	/// Fiablity score to match a gesture
	/// </summary>
	public int Fiablity = 15;

	/// <summary>
	/// Time to next pattern
	/// </summary>
	public float TimeToNextPattern = 1;

	/// <summary>
	/// Time indicator per action
	/// </summary>
	public float TimeActionProgress = 0.95F;
	/// <summary>
	/// Start time indicator per action
	/// </summary>
	public float TimeActionStart = 4;
	/// <summary>
	/// Max time indicator per action
	/// </summary>
	public float TimeActionMax = 1;

	/// <summary>
	/// Speed action animator
	/// </summary>
	public float SpeedAnimatorProgress = 1.05F;
	/// <summary>
	/// Speed start action animator
	/// </summary>
	public float SpeedAnimatorStart = 1;
	/// <summary>
	/// Speed action animator
	/// </summary>
	public float SpeedAnimatorFinish = 2;

	/// <summary>
	/// Score to add if easy to do
	/// </summary>
	public int ScoreEasyToAdd = 10;
	/// <summary>
	/// Score to add if average to do
	/// </summary>
	public int ScoreMediumToAdd = 15;
	/// <summary>
	/// Score to add if hard to do
	/// </summary>
	public int ScoreHardToAdd = 25;
	/// <summary>
	/// Score to add if the pattern is "Good"
	/// </summary>
	public int ScorePatternGoodToAdd = 25;
	/// <summary>
	/// Score to add if the pattern is "Perfect"
	/// </summary>
	public int ScorePatternPerfectToAdd = 50;
	/// <summary>
	/// Pourcentage to be a "Good" pattern
	/// </summary>
	public float PourcentageToPatternGood = 0.7F;

	/// <summary>
	/// Play start life
	/// </summary>
	public int StartLife = 3;

	/// <summary>
	/// Sound when playing music background
	/// </summary>
	public AudioSource SoundMusic;
	/// <summary>
	/// Sound when win
	/// </summary>
	public AudioSource SoundWin;
	/// <summary>
	/// Sound when loose
	/// </summary>
	public AudioSource SoundLoose;
	/// <summary>
	/// Sound when good
	/// </summary>
	public AudioSource SoundGood;
	/// <summary>
	/// Sound when perfect
	/// </summary>
	public AudioSource SoundPerfect;
	/// <summary>
	/// Sound when game over
	/// </summary>
	public AudioSource SoundFinish;

	/// <summary>
	/// History gestures
	/// </summary>
	private List<KeyValuePair<string, string>> _ListGestures;

	/// <summary>
	/// GUI of FTU Gameobject
	/// </summary>
	public GameObject FTU;
	/// <summary>
	/// GUI of purplzs
	/// </summary>
	public GameObject Purplzs;
	/// <summary>
	/// GUI of score Label
	/// </summary>
	public UILabel UIScore;
	/// <summary>
	/// GUI of target GUI
	/// </summary>
	public TargetScript Target;
	/// <summary>
	/// GUI perfect pattern
	/// </summary>
	public GoodEffect EffectPerfect;
	/// <summary>
	/// GUI good pattern
	/// </summary>
	public GoodEffect EffectGood;
	/// <summary>
	/// GUI of life purplzs
	/// </summary>
	public List<GameObject> Lifes;
	/// <summary>
	/// GUI of reflect life pulrplzs
	/// </summary>
	public List<GameObject> LifesReflect;

	/// <summary>
	/// Details of levels
	/// </summary>
	public List<string> Patterns;

	#endregion

	#region Parameters

	/// <summary>
	/// Score
	/// </summary>
	private int _Score;
	/// <summary>
	/// Score by pattern
	/// </summary>
	private int _ScoreByPattern;
	/// <summary>
	/// Score by pattern max
	/// </summary>
	private int _ScoreByPatternMax;

	/// <summary>
	/// Life
	/// </summary>
	private int _Life;
	/// <summary>
	/// Target action type
	/// </summary>
	private ActionTypes _TargetActionType;
	/// <summary>
	/// Last action type
	/// </summary>
	private ActionTypes _TargetActionTypeLast;

	/// <summary>
	/// Gesture
	/// </summary>
	private MouseGesture _Gesture;

	/// <summary>
	/// Trail GUI
	/// </summary>
	private GameObject _Trail;

	/// <summary>
	/// Time to next pattern
	/// </summary>
	private float _TimeToNextPattern;

	/// <summary>
	/// Time of action
	/// </summary>
	private float _TimeAction;

	/// <summary>
	/// Speed of action animator
	/// </summary>
	private float _SpeedAnimator;

	/// <summary>
	/// All patterns
	/// </summary>
	private List<string[]> _Patterns;
	/// <summary>
	/// All actions
	/// </summary>
	private List<ActionTypes> _Actions;
	/// <summary>
	/// All actions special
	/// </summary>
	private List<ActionTypes> _ActionsSpecial;

	/// <summary>
	/// Pattern index
	/// </summary>
	private int _PatternIndex;
	/// <summary>
	/// Action index
	/// </summary>
	private int _ActionIndex;

	#endregion

	#region Events

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Lives, gestures and patterns must exist before Start, which reads _Patterns and assigns
		// _Gesture.OnGestureEvent.
		_CreateLifes();
		_CreateGestures();
		_CreatePatterns();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		Purplzs.SetActive(false);

		_TimeAction = TimeActionStart;
		_SpeedAnimator = SpeedAnimatorStart;

		_PatternIndex = 0;
		_ActionIndex = 0;

		_Life = StartLife;

		_Score = 0;
		_ScoreByPattern = 0;
		// Throws if Patterns is empty, since _Patterns[0] is read here.
		_ScoreByPatternMax = _Patterns[_PatternIndex].Length;

		_TargetActionType = ActionTypes.NONE;
		_TargetActionTypeLast = _TargetActionType;

		_Gesture.OnGestureEvent = _OnGestureEvent;

		Target.OnCompleteTime = _OnCompleteTargetTime;
		Target.OnCompleteFade = _OnCompleteTargetFade;

		_NextAction();
	}

	#endregion

	#region Gameplay

	/// <summary>
	/// When gesture done
	/// </summary>
	/// <param name="gestureEvent">Gesture event</param>
	private void _OnGestureEvent(GestureEvent gestureEvent)
	{
		switch (gestureEvent.Type)
		{
			case GestureEvent.START_CAPTURE:
				FTU.SetActive(false);
				Purplzs.SetActive(true);

				_CreateTrail();
				break;
			case GestureEvent.STOP_CAPTURE:
				break;
			case GestureEvent.CAPTURING:
				_MoveTrail();
				break;

			case GestureEvent.GESTURE_TAP:
				Debug.Log("GESTURE_TAP");

				// NONE means the current target is already resolved, so further input is ignored
				// until _NextAction runs.
				if (_TargetActionType == ActionTypes.NONE)
				{
					return;
				}
				else if (_TargetActionType == ActionTypes.PURPLZ)
				{
					// A tap is the only good answer for a purplz target; tapping a bomb or any
					// other target costs a life.
					_GoodGesture(true, 0);
				}
				else if (_TargetActionType == ActionTypes.BOMB)
				{
					_BadGesture();
				}
				else
				{
					_BadGesture();
				}
				break;

			case GestureEvent.GESTURE_MATCH:
				Debug.Log("GESTURE_MATCH -> " + gestureEvent.Datas + " - " + gestureEvent.Fiability);

				if (_TargetActionType == ActionTypes.NONE)
				{
					return;
				}
				else if (gestureEvent.Fiability <= Fiablity)
				{
					if (_TargetActionType == ActionTypes.ARROW_RIGHT && gestureEvent.Datas == ActionRight)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_BOTTOM_RIGHT && gestureEvent.Datas == ActionBottomRight)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_BOTTOM && gestureEvent.Datas == ActionBottom)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_BOTTOM_LEFT && gestureEvent.Datas == ActionBottomLeft)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_LEFT && gestureEvent.Datas == ActionLeft)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_TOP_LEFT && gestureEvent.Datas == ActionTopLeft)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_TOP && gestureEvent.Datas == ActionTop)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_TOP_RIGHT && gestureEvent.Datas == ActionTopRight)
					{
						_GoodGesture(false, ScoreEasyToAdd);
					}

					else if (_TargetActionType == ActionTypes.ARROW_ROTATION_LEFT_RIGHT && gestureEvent.Datas == ActionRotationLeftRight)
					{
						_GoodGesture(false, ScoreMediumToAdd);
					}
					else if (_TargetActionType == ActionTypes.ARROW_ROTATION_RIGHT_LEFT && gestureEvent.Datas == ActionRotationRightLeft)
					{
						_GoodGesture(false, ScoreMediumToAdd);
					}

					else if (_TargetActionType == ActionTypes.SPECIAL_HEART && gestureEvent.Datas == ActionSpecialHeart)
					{
						_GoodGesture(false, ScoreHardToAdd);
					}
					else if (_TargetActionType == ActionTypes.SPECIAL_ZIGZAG && gestureEvent.Datas == ActionSpecialZigZag)
					{
						_GoodGesture(false, ScoreHardToAdd);
					}
					else if (_TargetActionType == ActionTypes.SPECIAL_TRIANGLE && gestureEvent.Datas == ActionSpecialTriangle)
					{
						_GoodGesture(false, ScoreHardToAdd);
					}

					else if (_TargetActionType == ActionTypes.PURPLZ && gestureEvent.Datas == "TAP")
					{
						_GoodGesture(true, 0);
					}
					else if (_TargetActionType == ActionTypes.BOMB && gestureEvent.Datas == "TAP")
					{
						_BadGesture();
					}
					else
					{
						_BadGesture();
					}
				}
				else
				{
					_BadGesture();
				}
				break;

			case GestureEvent.GESTURE_NO_MATCH:
				if (_TargetActionType == ActionTypes.NONE)
				{
					return;
				}

				_BadGesture();
				break;
		}
	}

	/// <summary>
	/// When gesture if complete time by user
	/// </summary>
	/// <param name="actionType">Action type</param>
	private void _OnCompleteTargetTime(ActionTypes actionType)
	{
		// Letting a bomb run out is the correct outcome and counts toward the pattern score; any
		// other target that runs out costs a life.
		if (_TargetActionType != ActionTypes.BOMB && _TargetActionType != ActionTypes.NONE)
		{
			_BadGesture();
		}
		else
		{
			_ScoreByPattern++;
			_OnCompleteTargetFade(actionType);
		}
	}

	/// <summary>
	/// When gesture if complete time by target (because is good or its time)
	/// </summary>
	/// <param name="actionType">Action type</param>
	private void _OnCompleteTargetFade(ActionTypes actionType)
	{
		// After game over no further action is scheduled.
		if (_Life <= 0)
		{
			return;
		}

		// _TimeToNextPattern is nonzero only when _NextAction has just finished a pattern, so
		// rating and the pause happen between patterns.
		if (_TimeToNextPattern > 0)
		{
			if (_ScoreByPattern == _ScoreByPatternMax)
			{
				if (SoundPerfect != null)
				{
					SoundPerfect.Play();
				}

				EffectPerfect.StartFade();
				_AddScore(ScorePatternPerfectToAdd);
			}
			else if (_ScoreByPattern >= _ScoreByPatternMax * PourcentageToPatternGood)
			{
				if (SoundPerfect != null)
				{
					SoundPerfect.Play();
				}

				EffectGood.StartFade();
				_AddScore(ScorePatternGoodToAdd);
			}

			_ScoreByPattern = 0;
			// _PatternIndex already points at the next pattern, so this sets the maximum for it.
			_ScoreByPatternMax = _Patterns[_PatternIndex].Length;

			Invoke("_NextAction", _TimeToNextPattern);
		}
		else
		{
			_NextAction();
		}
	}

	#endregion

	#region Gesture

	/// <summary>
	/// When good gesture is done
	/// </summary>
	/// <param name="winPurplz">When win one "Purplz"</param>
	/// <param name="scoreToAdd">Score to add</param>
	private void _GoodGesture(bool winPurplz, int scoreToAdd)
	{
		_ScoreByPattern++;
		_PlayAction(_TargetActionType);
		// Clearing the target first stops further input for this action from counting again.
		_TargetActionType = ActionTypes.NONE;

		if (SoundGood != null)
		{
			SoundGood.Play();
		}

		_AddScore(scoreToAdd);

		if (winPurplz)
		{
			_AddLife();
		}

		Target.FadeGood();
	}

	/// <summary>
	/// When bad gesture is done
	/// </summary>
	private void _BadGesture()
	{
		_TargetActionType = ActionTypes.NONE;
		_RemoveLife();
		Target.FadeBad();

		// GameOver is delayed one second so the finish sound and bad fade can play.
		if (_Life <= 0)
		{
			if (SoundMusic != null)
			{
				SoundMusic.Stop();
			}

			if (SoundFinish != null)
			{
				SoundFinish.Play();
			}

			Invoke("GameOver", 1);
		}
	}

	#endregion

	/// <summary>
	/// Game is over !
	/// </summary>
	private void GameOver()
	{
		// Tweens are killed and callbacks cleared first, so nothing calls into this object after
		// it is destroyed.
		HOTween.Kill();

		_Gesture.OnGestureEvent = null;

		Target.OnCompleteTime = null;
		Target.OnCompleteFade = null;

		if (SoundMusic != null)
		{
			SoundMusic.Stop();
		}
		if (SoundWin != null)
		{
			SoundWin.Stop();
		}
		if (SoundLoose != null)
		{
			SoundLoose.Stop();
		}
		if (SoundGood != null)
		{
			SoundGood.Stop();
		}
		if (SoundFinish != null)
		{
			SoundFinish.Stop();
		}

		try
		{
			Navigation.EndGame.Call(_Score);
			Object.Destroy(gameObject);
		}
		catch (System.Exception e)
		{
			Debug.LogError("Engine.GameOver :: Message -> " + e.Message);
		}
	}

	/// <summary>
	/// Next action
	/// </summary>
	public void _NextAction()
	{
		// The action is taken before indexes advance, so _ActionIndex always names the next action
		// to show.
		_TargetActionType = _GetActionTypeByName(_Patterns[_PatternIndex][_ActionIndex]);
		_TargetActionTypeLast = _TargetActionType;
		Target.ShowAction(_TargetActionType, _TimeAction);

		_ActionIndex++;
		if (_ActionIndex >= _Patterns[_PatternIndex].Length)
		{
			_ActionIndex = 0;
			_PatternIndex++;

			// Each completed pattern shortens the action time by 5 percent down to TimeActionMax:
			// 4 s becomes 3.8 s, then 3.61 s; the animator speed rises by 5 percent up to
			// SpeedAnimatorFinish.
			_TimeAction *= TimeActionProgress;
			if (_TimeAction < TimeActionMax)
			{
				_TimeAction = TimeActionMax;
			}
			_SpeedAnimator *= SpeedAnimatorProgress;
			_TimeToNextPattern = TimeToNextPattern;

			if (_SpeedAnimator > SpeedAnimatorFinish)
			{
				_SpeedAnimator = SpeedAnimatorFinish;
			}

			// Patterns loop forever once the list ends, keeping the faster timing.
			if (_PatternIndex >= _Patterns.Count)
			{
				_PatternIndex = 0;
			}
		}
		else
		{
			_TimeToNextPattern = 0;
		}
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="scoreToAdd">Score to add.</param>
	private void _AddScore(int scoreToAdd)
	{
		if (scoreToAdd <= 0)
		{
			return;
		}

		_Score += scoreToAdd;

		string s = System.Convert.ToString(_Score);
		// The score is shown with at least four digits, so 35 displays as 0035.
		while (s.Length < 4)
		{
			s = "0" + s;
		}

		UIScore.text = s;
	}

	/// <summary>
	/// Adds a life.
	/// </summary>
	private void _AddLife()
	{
		// Lives cannot exceed the number of life icons.
		if (_Life >= Lifes.Count)
		{
			return;
		}

		SoundWin.Play();

		Lifes[_Life].GetComponent<PurplzScript>().ShowPurplz();
		LifesReflect[_Life].GetComponent<PurplzScript>().ShowPurplz();
		_Life++;
	}

	/// <summary>
	/// Removes a life.
	/// </summary>
	private void _RemoveLife()
	{
		if (_Life < 1)
		{
			return;
		}

		SoundLoose.Play();

		// The index is decremented first so the highest visible icon is hidden.
		_Life--;
		Lifes[_Life].GetComponent<PurplzScript>().HidePurplz();
		LifesReflect[_Life].GetComponent<PurplzScript>().HidePurplz();
	}

	/// <summary>
	/// Plays the action with "values" from the parameter actionType.
	/// </summary>
	/// <param name="actionType">Action type.</param>
	private void _PlayAction(ActionTypes actionType)
	{
		if (Lifes == null)
		{
			return;
		}

		int c = Lifes.Count;

		while (c-- > 0)
		{
			Lifes[c].GetComponent<PurplzScript>().PlayAction(actionType, _SpeedAnimator);
			LifesReflect[c].GetComponent<PurplzScript>().PlayAction(actionType, _SpeedAnimator);
		}
	}

	/// <summary>
	/// Create all patterns.
	/// </summary>
	private void _CreatePatterns()
	{
		_Actions = new List<ActionTypes>();

		if (ActionRight != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_RIGHT);
		}

		if (ActionBottomRight != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_BOTTOM_RIGHT);
		}

		if (ActionBottom != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_BOTTOM);
		}

		if (ActionBottomLeft != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_BOTTOM_LEFT);
		}

		if (ActionLeft != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_LEFT);
		}

		if (ActionTopLeft != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_TOP_LEFT);
		}

		if (ActionTop != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_TOP);
		}

		if (ActionTopRight != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_TOP_RIGHT);
		}

		if (ActionRotationLeftRight != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_ROTATION_LEFT_RIGHT);
		}

		if (ActionRotationRightLeft != string.Empty)
		{
			_Actions.Add(ActionTypes.ARROW_ROTATION_RIGHT_LEFT);
		}

		if (ActionPurplz != string.Empty)
		{
			_Actions.Add(ActionTypes.PURPLZ);
		}

		if (ActionBomb != string.Empty)
		{
			_Actions.Add(ActionTypes.BOMB);
		}

		_ActionsSpecial = new List<ActionTypes>();

		if (ActionSpecialHeart != string.Empty)
		{
			_ActionsSpecial.Add(ActionTypes.SPECIAL_HEART);
		}

		if (ActionSpecialZigZag != string.Empty)
		{
			_ActionsSpecial.Add(ActionTypes.SPECIAL_ZIGZAG);
		}

		if (ActionSpecialTriangle != string.Empty)
		{
			_ActionsSpecial.Add(ActionTypes.SPECIAL_TRIANGLE);
		}

		int c = Patterns.Count;
		int d = 0;
		_Patterns = new List<string[]>();

		while (c-- > 0)
		{
			// Each pattern is a comma-separated list of action tokens; spaces are kept and would
			// not match any token.
			_Patterns.Add(Patterns[d].Split(','));
			d++;
		}
	}

	/// <summary>
	/// Create all lifes.
	/// </summary>
	private void _CreateLifes()
	{
		int c = Lifes.Count;
		while (c-- > 0)
		{
			// Icons with index below StartLife start visible; with StartLife 3, icons 0 to 2 show.
			if (StartLife > c)
			{
				Lifes[c].GetComponent<PurplzScript>().ShowPurplz();
				LifesReflect[c].GetComponent<PurplzScript>().ShowPurplz();
			}
			else
			{
				Lifes[c].GetComponent<PurplzScript>().HidePurplz();
				LifesReflect[c].GetComponent<PurplzScript>().HidePurplz();
			}
		}
	}

	/// <summary>
	/// Create all gestures.
	/// </summary>
	private void _CreateGestures()
	{
		_Gesture = gameObject.AddComponent("MouseGesture") as MouseGesture;

		// Values are move-direction sequences for MouseGesture; the keys must match the strings
		// compared in _OnGestureEvent.
		_ListGestures = new List<KeyValuePair<string, string>>()
		{
			new KeyValuePair<string, string>(ActionRight, "0"),
			new KeyValuePair<string, string>(ActionBottomRight, "1"),
			new KeyValuePair<string, string>(ActionBottom, "2"),
			new KeyValuePair<string, string>(ActionBottomLeft, "3"),
			new KeyValuePair<string, string>(ActionLeft, "4"),
			new KeyValuePair<string, string>(ActionTopLeft, "5"),
			new KeyValuePair<string, string>(ActionTop, "6"),
			new KeyValuePair<string, string>(ActionTopRight, "7"),
			new KeyValuePair<string, string>(ActionRotationLeftRight, "432107654"),
			new KeyValuePair<string, string>(ActionRotationRightLeft, "012345670"),
			new KeyValuePair<string, string>(ActionSpecialHeart, "5670170123"),
			new KeyValuePair<string, string>(ActionSpecialZigZag, "22107667012210766"),
			new KeyValuePair<string, string>(ActionSpecialTriangle, "447711"),
			new KeyValuePair<string, string>("TAP", ".")
		};

		int c = _ListGestures.Count;
		while (c-- > 0)
		{
			_Gesture.AddGesture(_ListGestures[c].Key, _ListGestures[c].Value);
		}
	}

	/// <summary>
	/// Create trail (Trail parallax).
	/// </summary>
	private void _CreateTrail()
	{
		_Trail = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Engine/Trail")) as GameObject;
		_Trail.renderer.sortingLayerName = "Trail";
		_Trail.transform.parent = gameObject.transform;
		// The world position is assigned as a local position, so this only lines up while the
		// parent sits at the world origin.
		_Trail.transform.localPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_Trail.SetActive(true);
	}

	/// <summary>
	/// Moves the trail.
	/// </summary>
	private void _MoveTrail()
	{
		if (_Trail == null)
		{
			return;
		}

		Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_Trail.transform.localPosition = point;
	}

	/// <summary>
	/// Gets the name of the action type by.
	/// </summary>
	/// <returns>The action type by name.</returns>
	/// <param name="action">Action.</param>
	private ActionTypes _GetActionTypeByName(string action)
	{
		ActionTypes at = ActionTypes.NONE;

		if (action == ActionRight)
		{
			at = ActionTypes.ARROW_RIGHT;
		}
		else if (action == ActionBottomRight)
		{
			at = ActionTypes.ARROW_BOTTOM_RIGHT;
		}
		else if (action == ActionBottom)
		{
			at = ActionTypes.ARROW_BOTTOM;
		}
		else if (action == ActionBottomLeft)
		{
			at = ActionTypes.ARROW_BOTTOM_LEFT;
		}
		else if (action == ActionLeft)
		{
			at = ActionTypes.ARROW_LEFT;
		}
		else if (action == ActionTopLeft)
		{
			at = ActionTypes.ARROW_TOP_LEFT;
		}
		else if (action == ActionTop)
		{
			at = ActionTypes.ARROW_TOP;
		}
		else if (action == ActionTopRight)
		{
			at = ActionTypes.ARROW_TOP_RIGHT;
		}
		else if (action == ActionRotationLeftRight)
		{
			at = ActionTypes.ARROW_ROTATION_LEFT_RIGHT;
		}
		else if (action == ActionRotationRightLeft)
		{
			at = ActionTypes.ARROW_ROTATION_RIGHT_LEFT;
		}
		else if (action == ActionPurplz)
		{
			at = ActionTypes.PURPLZ;
		}
		else if (action == ActionBomb)
		{
			at = ActionTypes.BOMB;
		}
		else if (action == ActionSpecialHeart)
		{
			at = ActionTypes.SPECIAL_HEART;
		}
		else if (action == ActionSpecialZigZag)
		{
			at = ActionTypes.SPECIAL_ZIGZAG;
		}
		else if (action == ActionSpecialTriangle)
		{
			at = ActionTypes.SPECIAL_TRIANGLE;
		}
		else if (action == ActionSpecial)
		{
			int b = Random.Range(0, _ActionsSpecial.Count);
			if (_ActionsSpecial[b] == _TargetActionTypeLast && _TargetActionTypeLast != ActionTypes.NONE)
			{
				// Stepping to the next entry avoids repeating the last action; with a one-entry
				// list the repeat still happens.
				b++;
				if (b >= _ActionsSpecial.Count)
				{
					b = 0;
				}
			}

			return _ActionsSpecial[b];
		}
		else if (action == ActionRandom)
		{
			int r = Random.Range(0, _Actions.Count);

			if (_Actions[r] == _TargetActionTypeLast && _TargetActionTypeLast != ActionTypes.NONE)
			{
				r++;
				if (r >= _Actions.Count)
				{
					r = 0;
				}
			}

			at = _Actions[r];
		}

		// A purplz is not offered while lives are full, since it could not add one.
		if (at == ActionTypes.PURPLZ && _Life >= Lifes.Count)
		{
			return _GetActionTypeByName(ActionRandom);
		}

		// A repeat of the previous action is rerolled randomly; if only one action is available
		// this recurses without end.
		if (at == _TargetActionTypeLast && _TargetActionTypeLast != ActionTypes.NONE)
		{
			return _GetActionTypeByName(ActionRandom);
		}

		return at;
	}
}
