// Stand-in for NGUI's UILabel, which isn't served here: a label that keeps its text.
using UnityEngine;

/// <summary>
/// A text label.
/// </summary>
public class UILabel : MonoBehaviour
{
	public string text;
}
