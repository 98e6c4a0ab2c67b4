// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: the built-in components the
// game's scripts use. Nothing is drawn or heard; each keeps the state it is given.

namespace UnityEngine
{
	/// <summary>
	/// Draws its object with a material.
	/// </summary>
	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
		public string sortingLayerName { get; set; }

		internal override Component _Clone()
		{
			Renderer copy = (Renderer)base._Clone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	/// <summary>
	/// A renderer's material, white at first.
	/// </summary>
	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// An orthographic camera, five world units from its centre to the top of the screen.
	/// </summary>
	public class Camera : Behaviour
	{
		private const float _OrthographicSize = 5;

		public Color backgroundColor { get; set; }

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject camera = Player._Objects.Find(o => o.activeSelf && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = _OrthographicSize * 2 / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width * 0.5F) * unit, centre.y + (position.y - Screen.height * 0.5F) * unit, centre.z + position.z);
		}
	}

	/// <summary>
	/// Plays the object's animation states; the stand-in keeps the state it was last told to play.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		public string State { get; private set; }

		public void Play(string stateName)
		{
			State = stateName;
		}
	}

	/// <summary>
	/// A sound; the stand-in keeps whether it plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// A 2D trigger shape.
	/// </summary>
	public class Collider2D : Behaviour
	{
	}

	/// <summary>
	/// A box around its object's position; Player sends the trigger messages when two boxes meet or part.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	/// <summary>
	/// Moves its object by its velocity at each fixed step.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}
}
