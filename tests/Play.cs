using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene for the tests: frames and pointer strokes.
/// </summary>
static class Play
{
	/// <summary>
	/// Builds the game's scene, sets it up, wakes it and runs its first frame.
	/// </summary>
	public static GameScene Start(Action<GameScene> setUp = null)
	{
		GameScene scene = new GameScene();
		setUp?.Invoke(scene);
		scene.Activate();
		Player.Frame();
		return scene;
	}

	public static void Frames(int count)
	{
		while (count-- > 0)
		{
			Player.Frame();
		}
	}

	/// <summary>
	/// Presses at the first point, moves to each next one a frame each, then releases.
	/// </summary>
	public static void Stroke(params int[] points)
	{
		for (int i = 0; i < points.Length; i += 2)
		{
			Player.SetPointer(points[i], points[i + 1], true);
			Player.Frame();
		}
		Player.SetPointer(points[^2], points[^1], false);
		Player.Frame();
	}

	/// <summary>
	/// A straight stroke of two moves from the screen's centre; y grows upwards.
	/// </summary>
	public static void Swipe(int dx, int dy)
	{
		Stroke(480, 320, 480 + dx, 320 + dy, 480 + 2 * dx, 320 + 2 * dy);
	}

	/// <summary>
	/// Records what the Engine's MouseGesture reports, in place of the Engine.
	/// </summary>
	public static List<GestureEvent> Gestures(GameScene scene)
	{
		List<GestureEvent> events = new List<GestureEvent>();
		scene.Engine.GetComponent<MouseGesture>().OnGestureEvent = events.Add;
		return events;
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}
}
