// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: the objects and components
// that the game's scripts use, as plain C#. Player runs their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object; once destroyed it compares equal to null.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool _Destroyed;

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Player._PendingDestroys.Add(obj);
		}

		/// <summary>
		/// Clones a GameObject and its components into the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(false);
			copy._Components.Clear();
			foreach (Component component in source._Components)
			{
				copy._Attach(component._Clone());
			}
			copy.SetActive(source.activeSelf);
			return copy;
		}

		/// <summary>
		/// The first component of that type on an active object.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			return Player._Live<Component>(true).FirstOrDefault(type.IsInstanceOfType);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._Destroyed;
			bool bNull = (object)b == null || b._Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// An object of the scene, holding its components; its first component is its Transform.
	/// </summary>
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> _Components = new List<Component>();
		private bool _Active = true;
		private readonly bool _InScene;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>
		/// An object out of the scene, such as a loaded prefab, gets no lifecycle.
		/// </summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			_InScene = inScene;
			if (inScene)
			{
				Player._Objects.Add(this);
			}
			_Attach(new Transform());
		}

		public Transform transform { get { return (Transform)_Components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _Active; } }

		/// <summary>
		/// Activates or deactivates the object; the first activation wakes its behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			_Active = value;
			foreach (Component component in _Components.ToList())
			{
				_Wake(component);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return _Components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)_Attach(new T());
		}

		/// <summary>
		/// Adds a component by its class name.
		/// </summary>
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			return _Attach((Component)Activator.CreateInstance(type));
		}

		/// <summary>
		/// Calls the named method on every behaviour of the object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in _Components.OfType<MonoBehaviour>().ToList())
			{
				Player._Call(behaviour, methodName, value);
			}
		}

		internal Component _Attach(Component component)
		{
			component.gameObject = this;
			_Components.Add(component);
			_Wake(component);
			return component;
		}

		private void _Wake(Component component)
		{
			if (_Active && _InScene && !component._Awoken && component is MonoBehaviour)
			{
				component._Awoken = true;
				Player._Call(component, "Awake");
			}
		}
	}

	/// <summary>
	/// Part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal bool _Awoken;
		internal bool _Started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component _Clone()
		{
			Component copy = (Component)MemberwiseClone();
			copy._Awoken = copy._Started = false;
			return copy;
		}
	}

	/// <summary>
	/// A component that can be disabled.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// Base of the game's scripts: Player calls their Awake, Start, FixedUpdate and Update by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the named method after that many seconds.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Player._Invokes.Add((this, methodName, Player._Time + time));
		}
	}

	/// <summary>
	/// Position, rotation and scale of an object, relative to its parent.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform parent { get; set; }

		/// <summary>
		/// World position; the stand-in adds the parents' positions, without rotation or scale.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}
}
