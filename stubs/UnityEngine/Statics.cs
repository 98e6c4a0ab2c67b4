// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: its static services, as the
// game's scripts call them.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Random numbers.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random _Random = new System.Random();

		/// <summary>
		/// A whole number from min to max, max excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return _Random.Next(min, max);
		}
	}

	/// <summary>
	/// Frame times: each frame is one fixed step of 0.02 s.
	/// </summary>
	public static class Time
	{
		public static float fixedDeltaTime { get { return 0.02F; } }
		public static float deltaTime { get { return 0.02F; } }
	}

	/// <summary>
	/// The pointer, as Player sets it.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Player._Pointer; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Player._Pressed && !Player._WasPressed;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !Player._Pressed && Player._WasPressed;
		}
	}

	/// <summary>
	/// The screen, in pixels.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	/// <summary>
	/// Logs to standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: a .prefab file there loads as a GameObject
	/// with a Renderer.
	/// </summary>
	public static class Resources
	{
		internal static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(GameObject) || !File.Exists(Path.Combine(Folder, path + ".prefab")))
			{
				return null;
			}
			GameObject prefab = new GameObject(Path.GetFileName(path), false);
			prefab.AddComponent<Renderer>();
			return prefab as T;
		}
	}
}
