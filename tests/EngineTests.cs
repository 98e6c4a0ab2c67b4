/*
 * Plays whole Engine rounds: each test builds the scene with Play.Start, optionally replacing the
 * Engine's patterns, lives or action names before it wakes, then feeds swipes, taps and frames of
 * 0.02 s. Results come from the score text, the effects' active flags and private fields read by
 * name through Play.Field, so renaming such a field breaks these tests only when they run.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The rules an Engine round rests on.
/// </summary>
public class EngineTests
{
	[Theory]
	[InlineData(0, "0090", true, false)]
	[InlineData(1, "0055", false, true)]
	[InlineData(2, "0020", false, false)]
	public void APatternDoneInFullIsPerfectAndAt70PercentGood(int misses, string score, bool perfect, bool good)
	{
		Engine engine = Play.Start().Engine;
		// The strokes taken as right here, in order: right, down, left, up, since y grows upwards
		// in Play.Swipe.
		int[,] answers = { { 100, 0 }, { 0, -100 }, { -100, 0 }, { 0, 100 } };
		for (int i = 0; i < 4; i++)
		{
			// The first misses strokes are reversed, so misses = 2 sends a left then an up stroke
			// and leaves the score at 0020.
			int sign = i < misses ? -1 : 1;
			Play.Swipe(sign * answers[i, 0], sign * answers[i, 1]);
			Play.Frames(30);
		}
		Assert.Equal(score, engine.UIScore.text);
		Assert.Equal(perfect, engine.EffectPerfect.gameObject.activeSelf);
		Assert.Equal(good, engine.EffectGood.gameObject.activeSelf);
	}

	[Fact]
	public void ABombLeftToRunOutCountsAndABombTappedCostsALife()
	{
		Engine engine = Play.Start(s => s.Engine.Patterns = new List<string> { "R,Bomb" }).Engine;
		Play.Swipe(100, 0);
		// 240 frames are 4.8 s with the bomb left alone.
		Play.Frames(240);
		Assert.Equal("0060", engine.UIScore.text);
		Assert.Equal(3, Play.Field<int>(engine, "_Life"));
		Play.Frames(60);
		Play.Swipe(100, 0);
		Play.Frames(30);
		// A press and release at one point is a tap, here on the bomb of the repeated pattern.
		Play.Stroke(480, 320);
		Assert.Equal(2, Play.Field<int>(engine, "_Life"));
	}

	[Fact]
	public void APurplzTappedAddsALifeAndIsNotOfferedOnceTheyAreFull()
	{
		Engine engine = Play.Start(s =>
		{
			s.Engine.StartLife = 4;
			s.Engine.Patterns = new List<string> { "R,Purplz" };
		}).Engine;
		Play.Swipe(100, 0);
		Play.Frames(30);
		Assert.True(engine.Target.Purplz.activeSelf);
		Play.Stroke(480, 320);
		Assert.Equal("win", engine.Lifes[4].GetComponent<UnityEngine.Animator>().State);
		Play.Frames(80);
		Play.Swipe(100, 0);
		Play.Frames(30);
		// With StartLife 4 the tap filled the fifth slot, so the next round offers no Purplz and
		// shows some other action instead.
		Assert.Equal(5, Play.Field<int>(engine, "_Life"));
		Assert.False(engine.Target.Purplz.activeSelf);
		Assert.NotEqual(ActionTypes.NONE, Play.Field<ActionTypes>(engine, "_TargetActionType"));
	}

	[Fact]
	public void RandomNeverRepeatsTheLastAction()
	{
		Engine engine = Play.Start(s =>
		{
			Engine e = s.Engine;
			e.ActionBottomRight = e.ActionBottom = e.ActionBottomLeft = e.ActionTopLeft = e.ActionTop = e.ActionTopRight = "";
			e.ActionRotationLeftRight = e.ActionRotationRightLeft = e.ActionPurplz = e.ActionBomb = "";
			e.Patterns = new List<string> { "*,*,*,*,*,*" };
		}).Engine;
		float last = -1;
		for (int i = 0; i < 6; i++)
		{
			float angle = engine.Target.Arrow.transform.localRotation.eulerAngles.z;
			Assert.NotEqual(last, angle);
			last = angle;
			// Only two angles are answered: 0 gets a right stroke and any other a left one, and
			// the final 0110 shows all six were taken as right.
			Play.Swipe(angle == 0 ? 100 : -100, 0);
			Play.Frames(30);
		}
		Assert.Equal("0110", engine.UIScore.text);
	}

	[Fact]
	public void EachFinishedPatternShortensTheActionTime()
	{
		Engine engine = Play.Start(s => s.Engine.Patterns = new List<string> { "R" }).Engine;
		// Play.Start's first frame has already shortened the time once, from 4 to 3.8; the
		// finished R pattern makes it 3.61.
		Assert.Equal(4 * 0.95, Play.Field<float>(engine, "_TimeAction"), 4);
		Play.Swipe(100, 0);
		Play.Frames(80);
		Assert.Equal(4 * 0.95 * 0.95, Play.Field<float>(engine, "_TimeAction"), 4);
	}
}
