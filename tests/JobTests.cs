/*
 * Runs each of the example's jobs end to end in the scene that Play.Start builds: Main's start-up,
 * the tracking and pause messages sent through SendMessage, and a full round scored by Engine and
 * shown by GameView. The last test builds a TopActionScript object by hand instead. Services are
 * read back through ServiceLocator.Instance, whose parts keep what they were given.
 */
using System.Collections.Generic;
using System.Linq;
using Branono;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene.
/// </summary>
public class JobTests
{
	[Fact]
	public void MainStartsTheCameraTheLanguageAndTheContext()
	{
		GameScene scene = Play.Start();
		Assert.Same(scene.Camera, Main.NAV_CAM);
		Assert.Equal(NavigationConfig.Instance.CameraColor, scene.Camera.backgroundColor);
		Assert.Equal("en", Main.Language);
		Assert.Contains("Language: en", ServiceLocator.Instance.Localization.Catalog[""]);
		Assert.IsType<MainContext>(scene.Main.context);
	}

	[Fact]
	public void TrackingMessageTracksEvent11000WithTheQueryPairs()
	{
		GameScene scene = Play.Start();
		// The query is URL-decoded and split into pairs, so %20 comes back as the space in spring
		// sale.
		scene.Main.gameObject.SendMessage("OnTrackingRetrieved", "{\"query\":\"source=ad&campaign=spring%20sale\"}");
		var tracked = ServiceLocator.Instance.Insights.Events.Single();
		Assert.Equal(11000, tracked.EventId);
		Assert.Equal(new Dictionary<string, string> { { "source", "ad" }, { "campaign", "spring sale" } }, tracked.Data);
		Assert.Equal(-1, tracked.Value);
	}

	[Fact]
	public void PauseSavesTheNotificationsAndResumeDoesNot()
	{
		GameScene scene = Play.Start();
		scene.Main.gameObject.SendMessage("OnApplicationPause", true);
		scene.Main.gameObject.SendMessage("OnApplicationPause", false);
		// Only the pause, sent with true, counts a save.
		Assert.Equal(1, ServiceLocator.Instance.Notification.Saves);
	}

	[Fact]
	public void ARoundScoresTheRightStrokesAndEndsWithTheLastLife()
	{
		GameScene scene = Play.Start();
		Engine engine = scene.Engine;
		Play.Swipe(100, 0);
		Assert.Equal("0010", engine.UIScore.text);
		Color color = engine.Target.Arrow.renderer.material.color;
		// A right stroke on the right arrow scores 10 and colours the arrow green.
		Assert.Equal((0F, 229 / 255F, 92 / 255F), (color.r, color.g, color.b));
		Play.Frames(30);

		// The bottom arrow shows: a right stroke is wrong.
		Play.Swipe(100, 0);
		Assert.Equal("loose", engine.Lifes[2].GetComponent<Animator>().State);
		color = engine.Target.Arrow.renderer.material.color;
		// The wrong stroke takes Lifes[2] first and colours the arrow red.
		Assert.Equal((255F, 0F, 0F), (color.r, color.g, color.b));
		Play.Frames(30);
		// The next right stroke misses the left arrow as well; the up stroke matches the top
		// arrow, and 80 frames let the second pattern begin.
		Play.Swipe(100, 0);
		Play.Frames(30);
		Play.Swipe(0, 100);
		Play.Frames(80);

		// The second pattern's first arrow takes the last life.
		Play.Swipe(100, 0);
		Play.Frames(30);
		Assert.False(engine.Target.Arrow.activeSelf);
		// The end score still has no text 30 frames after the last miss; 30 frames later it shows
		// 20, one point block for each of the two right strokes.
		Assert.Null(scene.GameView.Score.text);
		Play.Frames(30);
		Assert.Equal("20", scene.GameView.Score.text);
		Assert.True(scene.GameView.EndPanel.activeSelf);
		// Destruction is checked through the == operator, as Assert.Null would only test the
		// reference.
		Assert.True(engine == null);
	}

	[Fact]
	public void SlidingTargetReportsSpacingAndTimingZoneThenIsRemoved()
	{
		Player.Clear();
		// Only what TopActionScript needs is built: a camera tagged MainCamera, a collider tagged
		// TimingZone at y = 7, and an inactive parent that is activated once its four child
		// targets are set.
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject zone = new GameObject("Zone") { tag = "TimingZone" };
		zone.AddComponent<BoxCollider2D>();
		zone.transform.position = new Vector3(0, 7);
		GameObject top = new GameObject("TopAction");
		top.SetActive(false);
		top.AddComponent<BoxCollider2D>();
		top.AddComponent<Rigidbody2D>();
		TopActionScript script = top.AddComponent<TopActionScript>();
		GameObject[] targets = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			targets[i] = new GameObject("Target" + i);
			targets[i].AddComponent<Renderer>();
			targets[i].transform.parent = top.transform;
		}
		script.Arrow = targets[0];
		script.Turn = targets[1];
		script.Bomb = targets[2];
		script.Purplz = targets[3];
		top.SetActive(true);
		List<string> calls = new List<string>();
		void Listen()
		{
			script.OnReadyToCreateNext = (o, type) => calls.Add("next " + type);
			script.OnTargetStart = (o, type) => calls.Add("start");
			script.OnTargetStop = (o, type) => calls.Add("stop");
		}

		Listen();
		script.Move(ActionTypes.ARROW_LEFT, 5, 2);
		// Stopped straight after Move, the target raises no event in 120 frames.
		script.Stop();
		Play.Frames(120);
		Assert.Empty(calls);

		// From x = -8.5 at 0.1 a frame: the spacing is covered at frame 20, the zone entered at 75 and left at 95.
		Listen();
		script.Move(ActionTypes.ARROW_LEFT, 5, 2);
		Play.Frames(50);
		Assert.Equal(new[] { "next ARROW_LEFT" }, calls);
		Assert.True(targets[0].activeSelf);
		Play.Frames(30);
		// By frame 80 the zone has been entered, and by frame 100 it has been left.
		Assert.Equal(2, calls.Count);
		Play.Frames(20);
		Assert.Equal(new[] { "next ARROW_LEFT", "start", "stop" }, calls);
		Color color = targets[1].renderer.material.color;
		Assert.Equal((1F, 39 / 255F, 70 / 255F), (color.r, color.g, color.b));

		// The transform is kept beforehand because the object itself is destroyed once the shrink
		// ends.
		Transform transform = top.transform;
		script.Remove(true);
		color = targets[3].renderer.material.color;
		Assert.Equal((0F, 229 / 255F, 92 / 255F), (color.r, color.g, color.b));
		Play.Frames(3);
		// Remove(true) colours Purplz green and brings the scale to 0 within 8 frames.
		Assert.InRange(transform.localScale.x, 0.1F, 0.9F);
		Play.Frames(5);
		Assert.Equal(0, transform.localScale.x);
		Assert.True(top == null);
	}
}
