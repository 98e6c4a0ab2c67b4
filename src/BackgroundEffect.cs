using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Background effect class
/// </summary>
public class BackgroundEffect : MonoBehaviour
{
	/// <summary>
	/// Background Gameobjects of TopLeft
	/// </summary>
	public GameObject[] TL;
	/// <summary>
	/// Background reflect Gameobjects of TopLeft
	/// </summary>
	public GameObject[] TLReflect;

	/// <summary>
	/// Background Gameobjects of TopRight
	/// </summary>
	public GameObject[] TR;
	/// <summary>
	/// Background reflect Gameobjects of TopRight
	/// </summary>
	public GameObject[] TRReflect;

	/// <summary>
	/// Background Gameobjects of BottomLeft
	/// </summary>
	public GameObject[] BL;
	/// <summary>
	/// Background reflect Gameobjects of BottomLeft
	/// </summary>
	public GameObject[] BLReflect;

	/// <summary>
	/// Background Gameobjects of BottomRight
	/// </summary>
	public GameObject[] BR;
	/// <summary>
	/// Background reflect Gameobjects of BottomRight
	/// </summary>
	public GameObject[] BRReflect;

	/// <summary>
	/// Colors of each background of TopLeft
	/// </summary>
	private List<Color> _ColorsTL;
	/// <summary>
	/// Colors of each background of TopRight
	/// </summary>
	private List<Color> _ColorsTR;
	/// <summary>
	/// Colors of each background of BottomLeft
	/// </summary>
	private List<Color> _ColorsBL;
	/// <summary>
	/// Colors of each background of BottomRight
	/// </summary>
	private List<Color> _ColorsBR;

	/// <summary>
	/// Counter
	/// </summary>
	private int _count;
	/// <summary>
	/// Counter max
	/// </summary>
	private int _countMax;
	/// <summary>
	/// Counter time
	/// </summary>
	private int _countTime;

	/// <summary>
	/// When a background can animate
	/// </summary>
	private bool _CanAnimAlpha;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Animation stays off until Start has captured the colours, so Update cannot read null
		// colour lists in the first frame.
		_CanAnimAlpha = false;

		// Each quadrant starts with exactly one randomly chosen background fully opaque and all
		// others transparent; the reflect array must be at least as long as the main one.
		_ResetParts(TL, TLReflect);
		_ResetParts(TR, TRReflect);
		_ResetParts(BL, BLReflect);
		_ResetParts(BR, BRReflect);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// Captures the alpha values set in Awake as the fade targets for the first animation
		// round.
		_RefreshParts();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if (!_CanAnimAlpha)
		{
			return;
		}

		// Each call may clear _CanAnimAlpha when any background reaches 0 or 1, but all four
		// quadrants still finish this frame's step.
		_AnimPart(TL, TLReflect, _ColorsTL);
		_AnimPart(TR, TRReflect, _ColorsTR);
		_AnimPart(BL, BLReflect, _ColorsBL);
		_AnimPart(BR, BRReflect, _ColorsBR);

		// A round ends as soon as one background hits an alpha limit; new target colours are then
		// taken from the current state, so the fade direction reverses.
		if (!_CanAnimAlpha)
		{
			_RefreshParts();
		}
	}

	/// <summary>
	/// Refreshs the parts.
	/// </summary>
	private void _RefreshParts()
	{
		// _count, _countMax and _countTime are reset or kept but never read by the animation.
		_count = 0;
		_countMax = 8;
		_CanAnimAlpha = false;

		// A null quadrant array yields a null list here, and _AnimPart would then throw on
		// colors.Count.
		_ColorsTL = _GetColorsByBackgrounds(TL);
		_ColorsTR = _GetColorsByBackgrounds(TR);
		_ColorsBL = _GetColorsByBackgrounds(BL);
		_ColorsBR = _GetColorsByBackgrounds(BR);

		_CanAnimAlpha = true;
	}

	/// <summary>
	/// Resets the parts.
	/// </summary>
	/// <param name="backgrounds">Backgrounds.</param>
	/// <param name="backgroundsReflects">Backgrounds reflects.</param>
	private void _ResetParts(GameObject[] backgrounds, GameObject[] backgroundsReflects)
	{
		if (backgrounds == null || backgroundsReflects == null)
		{
			return;
		}

		int c = backgrounds.Length;
		// Random.Range with ints excludes the upper bound, so r is a valid index; for an empty
		// array no element matches and nothing is shown.
		int r = Random.Range(0, c);
		Color colorFirst;
		Color colorReflect;

		while (c-- > 0)
		{
			colorFirst = backgrounds[c].renderer.material.color;
			colorReflect = backgroundsReflects[c].renderer.material.color;

			if (r == c)
			{
				colorFirst.a = 1;
				colorReflect.a = 1;
			}
			else
			{
				colorFirst.a = 0;
				colorReflect.a = 0;
			}

			backgrounds[c].renderer.material.color = colorFirst;
			backgroundsReflects[c].renderer.material.color = colorReflect;
		}
	}

	/// <summary>
	/// Gets the colors of backgrounds.
	/// </summary>
	/// <returns>The colors by backgrounds.</returns>
	/// <param name="backgrounds">Backgrounds.</param>
	private List<Color> _GetColorsByBackgrounds(GameObject[] backgrounds)
	{
		if (backgrounds == null)
		{
			return null;
		}

		List<Color> colors = new List<Color>();
		int c = backgrounds.Length;
		int d = 0;

		while (c-- > 0)
		{
			// Colors are stored in array order so index c in _AnimPart matches backgrounds[c].
			colors.Add(backgrounds[d].renderer.material.color);

			d++;
		}

		return colors;
	}

	/// <summary>
	/// Animations the part.
	/// </summary>
	/// <param name="backgrounds">Backgrounds.</param>
	/// <param name="backgroundsReflect">Backgrounds reflect.</param>
	/// <param name="colors">Colors.</param>
	private void _AnimPart(GameObject[] backgrounds, GameObject[] backgroundsReflect, List<Color> colors)
	{
		int c = colors.Count;
		Color color;

		while (c-- > 0)
		{
			color = backgrounds[c].renderer.material.color;

			// Only an exact alpha of 1 counts as visible; such backgrounds fade out, all others
			// fade in, at 0.01 per frame, about 100 frames for a full fade.
			if (colors[c].a == 1)
			{
				color.a -= 0.01F;
			}
			else
			{
				color.a += 0.01F;
			}

			if (color.a <= 0)
			{
				color.a = 0;
				_CanAnimAlpha = false;
			}
			else if (color.a >= 1)
			{
				color.a = 1;
				_CanAnimAlpha = false;
			}

			backgrounds[c].renderer.material.color = color;
			// The reflect copies the main background's full colour, not just its alpha.
			backgroundsReflect[c].renderer.material.color = color;
		}
	}
}
