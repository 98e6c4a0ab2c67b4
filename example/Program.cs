// Plays Unity's part: builds the game's scene, runs its frames and feeds them from standard input, a
// line each: "down X Y", "move X Y", "up" (the pointer in screen pixels, one frame each), "wait N"
// (N frames), "pause" and "resume" (OnApplicationPause to Main), "track JSON" (OnTrackingRetrieved to
// Main, as the native side sends it). At the end it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

GameScene scene = new GameScene();
scene.Activate();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (words.FirstOrDefault())
	{
		case "down":
		case "move":
			Player.SetPointer(int.Parse(words[1]), int.Parse(words[2]), true);
			Player.Frame();
			break;
		case "up":
			Player.SetPointer(Input.mousePosition.x, Input.mousePosition.y, false);
			Player.Frame();
			break;
		case "wait":
			for (int i = int.Parse(words[1]); i > 0; i--)
			{
				Player.Frame();
			}
			break;
		case "pause":
		case "resume":
			scene.Main.gameObject.SendMessage("OnApplicationPause", words[0] == "pause");
			break;
		case "track":
			scene.Main.gameObject.SendMessage("OnTrackingRetrieved", line.TrimStart().Substring(6));
			break;
		case null:
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
	}
}

TargetScript target = scene.Engine.Target;
GameObject shown = new[] { target.Arrow, target.Turn, target.Bomb, target.Purplz, target.Heart, target.Triangle, target.Zigzag }.FirstOrDefault(t => t.activeSelf);
Console.WriteLine("Score: " + scene.Engine.UIScore.text);
Console.WriteLine("Lifes shown: " + scene.Engine.Lifes.Count(l => l.GetComponent<Animator>().State != "loose"));
Console.WriteLine("Target: " + (shown == null ? "none" : shown.name + " at " + shown.transform.localRotation.eulerAngles.z + " degrees"));
if (scene.GameView.EndPanel.activeSelf)
{
	Console.WriteLine("Game over, final score: " + scene.GameView.Score.text);
}
