/*
 * Plays the character's animations. ShowPurplz and HidePurplz switch it between active and hidden.
 * While it is active, PlayAction maps each arrow or rotation action to a named animation clip and
 * plays it at a scaled speed.
 */
using UnityEngine;

public class PurplzScript : MonoBehaviour 
{
	private bool _IsActive;
	/// <summary>
	/// Animator speed read once in Awake, so each PlayAction scales from this base rather than
	/// compounding.
	/// </summary>
	private float _Speed;

	//=======================================
	private void Awake()
	{
		_IsActive = true;
		_Speed = gameObject.GetComponent<Animator>().speed;
	}

	//=======================================
	public void ShowPurplz()
	{
		_IsActive = true;
		gameObject.SetActive(true);
		gameObject.GetComponent<Animator>().Play("win");
	}
	public void HidePurplz()
	{
		_IsActive = false;
		gameObject.GetComponent<Animator>().Play("loose");
	}
	/// <summary>
	/// Deactivates the object after the hide clip.
	/// </summary>
	public void OnFinishHide()
	{
		gameObject.SetActive(false);
	}

	//=======================================
	public void PlayAction(ActionTypes actionType, float speedRatio)
	{
		// After HidePurplz every action is ignored until ShowPurplz is called.
		if(!_IsActive)
		{
			return;
		}

		string actionStr = string.Empty;

		switch(actionType)
		{
			case ActionTypes.ARROW_RIGHT: 			actionStr = "right"; break;
			case ActionTypes.ARROW_BOTTOM_RIGHT: 	actionStr = "bottom_right"; break;
			case ActionTypes.ARROW_BOTTOM: 			actionStr = "down"; break;
			case ActionTypes.ARROW_BOTTOM_LEFT: 	actionStr = "bottom_left"; break;
			case ActionTypes.ARROW_LEFT: 			actionStr = "left"; break;
			case ActionTypes.ARROW_TOP_LEFT: 		actionStr = "top_left"; break;
			case ActionTypes.ARROW_TOP: 			actionStr = "jump"; break;
			case ActionTypes.ARROW_TOP_RIGHT: 		actionStr = "top_right"; break;
			case ActionTypes.ARROW_ROTATION_LEFT_RIGHT:
			case ActionTypes.ARROW_ROTATION_RIGHT_LEFT: 	actionStr = "turn"; break;
		}

		// Types without a clip, such as BOMB, leave actionStr empty and change nothing. Example: a
		// base speed of 1 and a speedRatio of 1.5 play at 1.5.
		if(actionStr != string.Empty && gameObject != null)
		{
			gameObject.GetComponent<Animator>().speed = _Speed * speedRatio;
			gameObject.GetComponent<Animator>().Play(actionStr);
		}
	}
}
