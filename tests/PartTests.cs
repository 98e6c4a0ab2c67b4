/*
 * Tests the game's parts one at a time inside the scene from Play.Start: the MouseGesture
 * recogniser through events captured by Play.Gestures, the TargetScript countdown and fades, the
 * GoodEffect blink, the BackgroundEffect quadrants, the spotlight sweep, the PurplzScript clips
 * and AutoDestroy. Most tests sample one value per Player.Frame into a list and assert on its
 * shape, so the frame counts in the loops carry the timing under test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the gesture recogniser, the targets and the effects.
/// </summary>
public class PartTests
{
	[Fact]
	public void AStraightStrokeMatchesItsDirectionAtCostZero()
	{
		List<GestureEvent> events = Play.Gestures(Play.Start());
		string[] names = { "R", "BR", "B", "BL", "L", "TL", "T", "TR" };
		for (int i = 0; i < names.Length; i++)
		{
			// Angles step clockwise from right by 45°, so i = 1 swipes (71, -71), which is bottom
			// right because y grows upwards.
			double angle = -i * Math.PI / 4;
			Play.Swipe((int)Math.Round(Math.Cos(angle) * 100), (int)Math.Round(Math.Sin(angle) * 100));
			GestureEvent gesture = events.Last();
			Assert.Equal(("gestureMatch", names[i], 0), (gesture.Type, gesture.Datas, gesture.Fiability));
		}
	}

	[Fact]
	public void APressIsATapEveryMoveCostsAndAScribbleIsNoMatch()
	{
		List<GestureEvent> events = Play.Gestures(Play.Start());
		Play.Stroke(480, 320);
		Assert.Equal(new[] { "startCapture", "capturing", "stopCapture", "gestureMatch" }, events.Select(e => e.Type));
		Assert.Equal(("TAP", 0), (events.Last().Datas, events.Last().Fiability));
		Play.Stroke(480, 320, 580, 320);
		Assert.Equal(("R", 0), (events.Last().Datas, events.Last().Fiability));
		// Three moves, R, R and BR, still match R, at cost 1 for the one move that differs.
		Play.Stroke(480, 320, 580, 320, 680, 320, 780, 220);
		Assert.Equal(("R", 1), (events.Last().Datas, events.Last().Fiability));
		// 24 moves alternating right and left match no gesture.
		Play.Stroke(Enumerable.Range(0, 25).SelectMany(i => new[] { 480 + i % 2 * 100, 320 }).ToArray());
		Assert.Equal("gestureNoMatch", events.Last().Type);
	}

	[Fact]
	public void OnlyLaterTargetsCountDownAndCompleteOnce()
	{
		TargetScript target = Play.Start().Engine.Target;
		Play.Frames(300);
		Assert.Equal(1, target.Arrow.renderer.material.color.a);
		int completed = 0;
		target.OnCompleteTime = type => completed++;
		target.ShowAction(ActionTypes.BOMB, 0.2F);
		Play.Frames(30);
		// A target shown later calls OnCompleteTime exactly once within 30 frames and ends fully
		// transparent.
		Assert.Equal(1, completed);
		Assert.Equal(0, target.Bomb.renderer.material.color.a);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AFadeEndsInOnCompleteFadeWithTheTargetHidden(bool good)
	{
		TargetScript target = Play.Start().Engine.Target;
		ActionTypes faded = ActionTypes.NONE;
		target.OnCompleteFade = type => faded = type;
		if (good)
		{
			target.FadeGood();
		}
		else
		{
			target.FadeBad();
		}
		List<bool> shown = new List<bool>();
		for (int i = 0; i < 20; i++)
		{
			Player.Frame();
			shown.Add(target.Arrow.activeSelf);
		}
		// Over these 20 frames FadeGood keeps the arrow shown on every frame, while FadeBad hides
		// it on at least one; OnCompleteFade has not been called yet.
		Assert.Equal(good, shown.All(s => s));
		Assert.Equal(ActionTypes.NONE, faded);
		Play.Frames(10);
		// It fires within 10 more frames, with the first target's type, and leaves the arrow
		// hidden.
		Assert.Equal(ActionTypes.ARROW_RIGHT, faded);
		Assert.False(target.Arrow.activeSelf);
	}

	[Fact]
	public void GoodEffectIsSolidThenBlinksThenHides()
	{
		GoodEffect effect = Play.Start().Engine.EffectPerfect;
		effect.StartFade();
		List<float> alphas = new List<float>();
		for (int i = 0; i < 34; i++)
		{
			Player.Frame();
			alphas.Add(effect.renderer.material.color.a);
		}
		// Samples 0 to 16 are opaque; from sample 17 on, the odd-indexed ones are 0 and the
		// even-indexed ones lie between 0.01 and 0.99, so the effect blinks every other frame.
		Assert.All(alphas.Take(17), a => Assert.Equal(1, a));
		Assert.All(alphas.Skip(17).Where((a, i) => i % 2 == 0), a => Assert.Equal(0, a));
		Assert.All(alphas.Skip(18).Where((a, i) => i % 2 == 0), a => Assert.InRange(a, 0.01F, 0.99F));
		Play.Frames(3);
		Assert.False(effect.gameObject.activeSelf);
	}

	[Fact]
	public void BackgroundShowsOneOpaquePerQuadrantTurnsBackAtALimitAndReflects()
	{
		GameScene scene = new GameScene();
		// Activated without Play.Start, so the starting alphas are checked before any frame runs:
		// each quadrant holds two objects, one at alpha 0 and one at 1.
		scene.Activate();
		BackgroundEffect b = scene.Background;
		GameObject[][] quadrants = { b.TL, b.TR, b.BL, b.BR };
		GameObject[][] reflects = { b.TLReflect, b.TRReflect, b.BLReflect, b.BRReflect };
		Assert.All(quadrants, q => Assert.Equal(new[] { 0F, 1F }, q.Select(o => o.renderer.material.color.a).OrderBy(a => a)));
		List<float> alphas = new List<float>();
		for (int i = 0; i < 150; i++)
		{
			Player.Frame();
			alphas.Add(b.TL[0].renderer.material.color.a);
		}
		List<int> steps = alphas.Zip(alphas.Skip(1), (a, next) => Math.Sign(next - a)).ToList();
		// turn is the first step whose sign differs from the first step; for example, alphas 0.96,
		// 0.98, 1.0, 0.98 give steps +1, +1, -1, so turn is 2 and its alpha is 1.0.
		int turn = steps.FindIndex(s => s != steps[0]);
		Assert.InRange(Math.Min(alphas[turn], 1 - alphas[turn]), 0, 0.02F);
		for (int q = 0; q < 4; q++)
		{
			// Each reflection matches the colour of its quadrant's object at the same index.
			Assert.Equal(quadrants[q].Select(o => o.renderer.material.color), reflects[q].Select(o => o.renderer.material.color));
		}
	}

	[Fact]
	public void SpotlightSweepTurnsBackPastThreeDegreesEitherWay()
	{
		Transform spotlight = Play.Start().Spotlight.transform;
		List<float> angles = new List<float>();
		for (int i = 0; i < 300; i++)
		{
			Player.Frame();
			float z = spotlight.localRotation.eulerAngles.z;
			// Angles above 180 are mapped to negatives, because Quaternion reports angles from 0
			// to 360.
			angles.Add(z > 180 ? z - 360 : z);
		}
		// Over 300 frames the sweep passes 3° each way, but by no more than 0.11°.
		Assert.InRange(angles.Max(), 3, 3.11F);
		Assert.InRange(angles.Min(), -3.11F, -3);
	}

	[Fact]
	public void PurplzPlaysEachActionAtItsSpeedRatioUntilHidden()
	{
		GameObject life = Play.Start(s => s.Engine.Lifes[0].GetComponent<Animator>().speed = 2).Engine.Lifes[0];
		PurplzScript purplz = life.GetComponent<PurplzScript>();
		Animator animator = life.GetComponent<Animator>();
		string[] clips = { "right", "bottom_right", "down", "bottom_left", "left", "top_left", "jump", "top_right", "turn", "turn" };
		for (int i = 0; i < clips.Length; i++)
		{
			// ARROW_RIGHT + i walks ten consecutive values, and each speed is the starting 2 times
			// the ratio rather than a multiple of the previous speed.
			purplz.PlayAction(ActionTypes.ARROW_RIGHT + i, i + 1);
			Assert.Equal((clips[i], 2F * (i + 1)), (animator.State, animator.speed));
		}
		purplz.PlayAction(ActionTypes.BOMB, 1);
		purplz.HidePurplz();
		purplz.PlayAction(ActionTypes.ARROW_LEFT, 1);
		// After the bomb, HidePurplz and one more call, the clip is loose and the speed is still
		// 20 from the tenth call.
		Assert.Equal(("loose", 20F), (animator.State, animator.speed));
	}

	[Fact]
	public void AutoDestroyRemovesItsObjectBeforeStart()
	{
		Player.Clear();
		GameObject gameObject = new GameObject("Auto");
		Probe probe = gameObject.AddComponent<Probe>();
		gameObject.AddComponent<AutoDestroy>();
		Player.Frame();
		// One frame removes the object, and Probe's Start never runs, even though Probe was added
		// first.
		Assert.True(gameObject == null);
		Assert.False(probe.Started);
	}

	/// <summary>
	/// Records its Start.
	/// </summary>
	public class Probe : MonoBehaviour
	{
		public bool Started;

		private void Start()
		{
			Started = true;
		}
	}
}
