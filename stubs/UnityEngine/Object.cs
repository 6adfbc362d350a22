// Stand-in for the Unity engine (4.x API): objects, components and the transform hierarchy.
// It holds only what the project's scripts, example/ and the loop in Player.cs call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Components of the given type or a subclass on active objects, disabled ones included.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Player.Components(type, false);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type _requiredType;

		public RequireComponent(Type requiredComponent)
		{
			_requiredType = requiredComponent;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		/// <summary>
		/// A change on an object active in the hierarchy sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy)
					Player.Send((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartCoroutine(routine);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			_components.Add(transform);
			Player._objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Adds the missing required components first; on an object active in the hierarchy the new
		/// script is sent Awake, then OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!required._requiredType.IsAbstract && GetComponent(required._requiredType) == null)
					AddComponent(required._requiredType);
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			_components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour)
				Player.Wake((MonoBehaviour)component);
			return component;
		}

		private Component GetComponent(Type type)
		{
			return _components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			return _components.OfType<T>().ToArray();
		}

		/// <summary>
		/// This object's and its descendants' components, skipping inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return new T[0];
			return GetComponents<T>().Concat(transform.Cast<Transform>().SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != wasActive)
				Player.Activate(this, value);
		}

		public static GameObject Find(string name)
		{
			return Player._objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}
	}

	public enum Space
	{
		Self
	}

	/// <summary>
	/// Position only, with no rotation or scale passed down: the world position is the parent's
	/// position plus localPosition.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				if (_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				if (value != null)
					value._children.Add(this);
				position = worldPosition;
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToList().GetEnumerator();
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
