/*
 * Carries one gesture notification to Engine: a type constant and, for matches, the gesture name
 * plus a score that Engine accepts only at or below Fiablity, so lower is closer.
 */
using UnityEngine;

/// <summary>
/// Gesture event.
/// </summary>
public class GestureEvent
{
	/// <summary>
	/// Event types that MouseGesture reports and Engine._OnGestureEvent handles.
	/// </summary>
	public const string START_CAPTURE = "startCapture";
	public const string STOP_CAPTURE = "stopCapture";
	public const string CAPTURING = "capturing";
	public const string GESTURE_TAP = "gestureTap";
	public const string GESTURE_MATCH = "gestureMatch";
	public const string GESTURE_NO_MATCH = "gestureNoMatch";

	public string Type { get; set; }
	public string Datas { get; set; }
	public int Fiability { get; set; }

	/// <summary>
	/// Type-only events leave Datas null and Fiability zero.
	/// </summary>
	public GestureEvent(string type)
	{
		Type = type;
	}

	public GestureEvent(string type, string datas, int fiability)
	{
		Type = type;
		Datas = datas;
		Fiability = fiability;
	}
}
