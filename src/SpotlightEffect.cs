using UnityEngine;

/// <summary>
/// Spotlight effect class
/// </summary>
public class SpotlightEffect : MonoBehaviour
{
	/// <summary>
	/// Speed of spotlight
	/// </summary>
	public float Speed = 0.05F;

	/// <summary>
	/// Rotation origine of spotlight
	/// </summary>
	private Quaternion _Rotation;
	/// <summary>
	/// Value of rotation increment
	/// </summary>
	private float _RotationIncrement;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		_Rotation = transform.localRotation;
		_RotationIncrement = 0;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// The increment is checked before adding, so it overshoots slightly past ±3 degrees before
		// the sweep reverses.
		if (_RotationIncrement < -3 || _RotationIncrement > 3)
		{
			Speed *= -1;
		}

		_RotationIncrement += Speed;

		if (transform != null)
		{
			// The sweep is applied around the rotation captured in Awake, only on the z axis.
			transform.localRotation = Quaternion.Euler(_Rotation.eulerAngles.x, _Rotation.eulerAngles.y, _Rotation.eulerAngles.z + _RotationIncrement);
		}
	}
}
