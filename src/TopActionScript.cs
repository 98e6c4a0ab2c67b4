/*
 * Drives one action token that scrolls horizontally across the top of the screen. Move places it
 * just off the left edge, shows the child sprite for its type and gives it a constant x velocity.
 * FixedUpdate watches the distance travelled, raises OnReadyToCreateNext once, and only then
 * switches the collider on. Entering and leaving the "TimingZone" trigger then raises
 * OnTargetStart and OnTargetStop. Each callback is cleared after firing, so each fires at most
 * once per token. Stop freezes the token; Remove tints it green or red, shrinks it with a tween
 * and destroys it.
 */
using UnityEngine;
using Holoville.HOTween;

public class TopActionScript : MonoBehaviour 
{
	//###################################################################################################
	//  PROPERTIES
	//###################################################################################################
	public delegate void CallbackTarget(GameObject topAction, ActionTypes type);
	public CallbackTarget OnReadyToCreateNext { get; set; }
	public CallbackTarget OnTargetStart { get; set; }
	public CallbackTarget OnTargetStop { get; set; }

	//------------------
	public GameObject Arrow;
	public GameObject Turn;
	public GameObject Bomb;
	public GameObject Purplz;

	//------------------
	private BoxCollider2D _BoxCollider;
	private Rigidbody2D _Rigidbody2D;
	
	//------------------
	private Vector2 _PositionStart;
	private Vector2 _PositionFinish;
	private ActionTypes _Type;
	private Vector2 _Speed; 
	/// <summary>
	/// Distance along x from _PositionStart that the token must cover before OnReadyToCreateNext
	/// fires.
	/// </summary>
	private float _EcartToCreateNext;

	//------------------
	private Tweener _tween;

	//------------------
	private bool _CanCheckDistance;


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
		
		_BoxCollider = gameObject.GetComponent<BoxCollider2D>();
		_Rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
		
		_Type = ActionTypes.NONE;
		_Speed = Vector2.zero;
		_EcartToCreateNext = 0;

		_CanCheckDistance = false;

		//retrieve world screen coord reference
		Vector2 vScreenWorldRef = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		vScreenWorldRef.y = 7;

		// position left
		_PositionStart = new Vector2(-vScreenWorldRef.x - 1f, vScreenWorldRef.y);
		// The start sits 1 unit beyond the mirrored left edge and the finish 1 unit beyond the
		// right edge: with the right edge at x=5, start is -6 and finish is 6.
		_PositionFinish = new Vector2(_PositionStart.x + (vScreenWorldRef.x * 2) + 2, vScreenWorldRef.y);
	}

	//=======================================
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "TimingZone")
		{
			// Null-checking and then clearing the callback makes this run once even if the token
			// re-enters the zone.
			if(OnTargetStart != null)
			{
				Arrow.renderer.material.color = new Color(256, 256, 256);
				Turn.renderer.material.color = new Color(256, 256, 256);
				Bomb.renderer.material.color = new Color(256, 256, 256);
				Purplz.renderer.material.color = new Color(256, 256, 256);

				OnTargetStart(gameObject, _Type);
				OnTargetStart = null;
			}
		}
	}

	//=======================================
	private void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.tag == "TimingZone")
		{
			if(OnTargetStop != null)
			{
				// Disabling the collider stops any further trigger events for this token.
				_BoxCollider.enabled = false;
				
				// Tints every child sprite, whichever one is visible, before the callback runs.
				Arrow.renderer.material.color = new Color(1, (255 - 216) / 255f, (255 - 185) / 255f);
				Turn.renderer.material.color = new Color(1, (255 - 216) / 255f, (255 - 185) / 255f);
				Bomb.renderer.material.color = new Color(1, (255 - 216) / 255f, (255 - 185) / 255f);
				Purplz.renderer.material.color = new Color(1, (255 - 216) / 255f, (255 - 185) / 255f);
				
				OnTargetStop(gameObject, _Type);
				OnTargetStop = null;
			}
		}
	}

	//=======================================
	private void FixedUpdate()
	{
		//CHECK DISTANCE
		if(!_CanCheckDistance)
		{
			return;
		}
		
		//distance from start point
		float distance = transform.position.x - _PositionStart.x;
		// Example: with start x -6 and ecartToCreateNext 3, this triggers once x reaches -3.
		if(distance >= _EcartToCreateNext)
		{
			_CanCheckDistance = false;

			//callback
			_OnReadyToCreate();
		}
	}


	//###################################################################################################
	//  PUBLIC METHODS
	//###################################################################################################
	//=======================================
	public void Move(ActionTypes type, float speed, float ecartToCreateNext)
	{
		//position start
		gameObject.transform.position = _PositionStart;
		
		// Types outside the switch, such as NONE, show no child sprite.
		switch(type)
		{
			case ActionTypes.ARROW_RIGHT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0); 
			Arrow.SetActive(true); 
			break;
			
			case ActionTypes.ARROW_BOTTOM_RIGHT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -45); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_BOTTOM: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -90); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_BOTTOM_LEFT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, -135); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_LEFT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 180); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_TOP_LEFT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 135); 
			Arrow.SetActive(true); 
			break;
			
			case ActionTypes.ARROW_TOP: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 90); 
			Arrow.SetActive(true); break;
			
			case ActionTypes.ARROW_TOP_RIGHT: 
			Arrow.transform.localRotation = Quaternion.Euler(0, 0, 45); 
			Arrow.SetActive(true); 
			break;

			case ActionTypes.ARROW_ROTATION_LEFT_RIGHT: 
			Turn.transform.localScale = new Vector3(1, 1, 1);
			Turn.SetActive(true); 
			break;

			case ActionTypes.ARROW_ROTATION_RIGHT_LEFT:
			Turn.transform.localScale = new Vector3(-1, 1, 1);
			Turn.SetActive(true); 
			break;

			case ActionTypes.PURPLZ: 
			Purplz.SetActive(true); 
			break;
			
			case ActionTypes.BOMB: 
			Bomb.SetActive(true); 
			break;
		}


		//init config
		_Type = type;
		// Only x is set; y stays 0 from Awake, so the token moves horizontally.
		_Speed.x = speed;
		_EcartToCreateNext = ecartToCreateNext;

		//move it
		_Rigidbody2D.velocity = _Speed;

		//waiting a distance to callback
		_CanCheckDistance = true;
	}

	//=======================================
	public void Stop()
	{
		//kill tween
		if(_tween != null)
		{
			_tween.Kill();
			_tween = null;
		}

		_BoxCollider.enabled = false;

		_Rigidbody2D.velocity = Vector2.zero;

		// Clearing the callbacks means no further notifications reach the owner once the token is
		// stopped.
		OnReadyToCreateNext = null;
		OnTargetStart = null;
		OnTargetStop = null;
	}

	//=======================================
	public void Remove(bool isGood)
	{
		// The collider goes off first, so no trigger callback arrives while the token shrinks.
		_BoxCollider.enabled = false;

		if(_tween != null)
		{
			_tween.Kill();
			_tween = null;
		}

		OnReadyToCreateNext = null;
		OnTargetStart = null;
		OnTargetStop = null;

		if(isGood)
		{
			Arrow.renderer.material.color = new Color(0, (255 - 26) / 255f, (64 + 28) / 255f);
			Turn.renderer.material.color = new Color(0, (255 - 26) / 255f, (64 + 28) / 255f);
			Bomb.renderer.material.color = new Color(0, (255 - 26) / 255f, (64 + 28) / 255f);
			Purplz.renderer.material.color = new Color(0, (255 - 26) / 255f, (64 + 28) / 255f);
		}
		else
		{
			Arrow.renderer.material.color = new Color(255, 0, 0);
			Turn.renderer.material.color = new Color(255, 0, 0);
			Bomb.renderer.material.color = new Color(255, 0, 0);
			Purplz.renderer.material.color = new Color(255, 0, 0);
		}		

		// Shrinks the token to zero scale over 0.1 s at linear speed, then _OnRemoveComplete
		// destroys it.
		TweenParms tParamTween = new TweenParms();
		tParamTween.Prop("localScale", new Vector3(0, 0, 0));
		tParamTween.OnComplete(_OnRemoveComplete);
		tParamTween.Ease(EaseType.Linear);
		_tween = HOTween.To(transform, 0.1f, tParamTween );
	}


	//###################################################################################################
	//  PRIVATE METHODS
	//###################################################################################################
	//=======================================
	private void _OnReadyToCreate()
	{
		//callback
		_BoxCollider.enabled = true;
		// The collider was switched on just above, so trigger events start only after the spacing
		// distance is covered; the callback is cleared after use so it fires once.
		if(OnReadyToCreateNext != null)
		{
			OnReadyToCreateNext(gameObject, _Type);
			OnReadyToCreateNext = null;
		}
	}

	//=======================================
	private void _OnRemoveComplete()
	{
		//kill tween
		if(_tween != null)
		{
			_tween.Kill();
			_tween = null;
		}
	
		// Destroying the GameObject also removes this component and its child sprites.
		Destroy(gameObject);
	}
}
