using UnityEngine;

/// <summary>
/// Good effect class
/// </summary>
public class GoodEffect : MonoBehaviour
{
	/// <summary>
	/// Time to fade
	/// </summary>
	public float TimeToFade = 0.7F;

	/// <summary>
	/// Time to fade
	/// </summary>
	private float _TimeToFade;
	/// <summary>
	/// Time to fade max
	/// </summary>
	private float _TimeToFadeMax;
	/// <summary>
	/// When can fade or not
	/// </summary>
	private bool _CanFade;
	/// <summary>
	/// When swap fade
	/// </summary>
	private bool _SwapFade;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void FixedUpdate()
	{
		if (_CanFade)
		{
			if (_TimeToFade > 0)
			{
				_TimeToFade -= Time.fixedDeltaTime;
				// _TimeToFadeMax is half the fade time, so alpha stays clamped at 1 for the first
				// half; with 0.7 s, alpha is 1 until 0.35 s remain, then falls to 0.
				float alpha = _TimeToFade / _TimeToFadeMax;

				if (alpha < 0)
				{
					alpha = 0;
				}
				else if (alpha > 1)
				{
					alpha = 1;
				}

				Color color = gameObject.renderer.material.color;

				// After the first half the sprite is drawn only every other fixed step, giving a
				// blinking fade-out.
				if (alpha >= 1 || _SwapFade)
				{
					color.a = alpha;
				}
				else
				{
					color.a = 0;
				}

				gameObject.renderer.material.color = color;

				_SwapFade = !_SwapFade;
			}
			else if (_TimeToFade <= 0)
			{
				// Deactivating the object stops FixedUpdate, so _CanFade is reset only for the
				// next StartFade.
				gameObject.SetActive(false);

				_CanFade = false;
			}
		} //if
	}

	/// <summary>
	/// Starts the fade.
	/// </summary>
	public void StartFade()
	{
		Color color = gameObject.renderer.material.color;
		color.a = 1;
		gameObject.renderer.material.color = color;

		gameObject.SetActive(true);

		_TimeToFade = TimeToFade;
		// Halving the divisor makes alpha start at 2 before clamping, producing the solid first
		// half.
		_TimeToFadeMax = TimeToFade * 0.5F;
		_SwapFade = true;
		_CanFade = true;
	}
}
