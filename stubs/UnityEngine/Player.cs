// Stand-in for the Unity engine (4.x API): the engine's own loop and the input a device would give.
// example/ and the tests drive a scene only through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		private class Routine
		{
			public IEnumerator _body;
			public int _frame;
			public float _until;
		}

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Routine> _routines = new List<Routine>();
		private static int _frame;
		private static Collider _pressed;

		/// <summary>
		/// Starts again from an empty scene, as a new run of the player.
		/// </summary>
		public static void Reset()
		{
			_objects.Clear();
			_routines.Clear();
			_frame = 0;
			_pressed = null;
			Time.time = 0;
			Screen.SetResolution(450, 800, false);
			Input.mousePosition = Vector3.zero;
			ClearInput();
			Application.targetFrameRate = -1;
			Application.loadedLevelName = "";
			QualitySettings._level = 0;
			PlayerPrefs._strings.Clear();
		}

		public static void MouseMove(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>
		/// The press is seen in the next frame.
		/// </summary>
		public static void MouseDown(float x, float y)
		{
			MouseMove(x, y);
			Input._mouseDown = true;
		}

		public static void MouseUp(float x, float y)
		{
			MouseMove(x, y);
			Input._mouseUp = true;
		}

		/// <summary>
		/// A touch that the next frame reports; a finger held down is reported again each frame.
		/// </summary>
		public static void Touch(int fingerId, TouchPhase phase, float x, float y)
		{
			Input._touches.Add(new Touch(fingerId, phase, new Vector2(x, y)));
		}

		public static void Key(KeyCode key)
		{
			Input._keys.Add(key);
		}

		/// <summary>
		/// One frame: Start for new scripts, the mouse messages, Update, coroutines, animations,
		/// LateUpdate; then the frame's input is gone.
		/// </summary>
		public static void Frame(float seconds = 1 / 60f)
		{
			_frame++;
			Time.time += seconds;
			Each("Start");
			MouseMessages();
			Each("Update");
			foreach (Routine routine in _routines.ToArray())
			{
				if (routine._frame < _frame && Time.time >= routine._until)
					Advance(routine);
			}
			foreach (Animation animation in Components(typeof(Animation), false))
			{
				if (animation.enabled)
					animation.Step(seconds);
			}
			Each("LateUpdate");
			ClearInput();
		}

		private static void ClearInput()
		{
			Input._mouseDown = false;
			Input._mouseUp = false;
			Input._keys.Clear();
			Input._touches.Clear();
		}

		/// <summary>
		/// Start goes once to each enabled script not yet started; the other messages go to the
		/// started ones.
		/// </summary>
		private static void Each(string message)
		{
			bool start = message == "Start";
			foreach (MonoBehaviour script in Components(typeof(MonoBehaviour), false))
			{
				if (script.enabled && script.gameObject.activeInHierarchy && script._started != start)
				{
					script._started = true;
					Send(script, message);
				}
			}
		}

		/// <summary>
		/// OnMouseDown to the scripts of the nearest collider under a press, OnMouseUpAsButton when
		/// the release is over the same collider.
		/// </summary>
		private static void MouseMessages()
		{
			if (!Input._mouseDown && !Input._mouseUp)
				return;
			Collider hit = null;
			float nearest = float.PositiveInfinity;
			Camera camera = Camera.main;
			foreach (Collider collider in Components(typeof(Collider), false))
			{
				float distance;
				if (camera != null && collider.bounds.IntersectRay(camera.ScreenPointToRay(Input.mousePosition), out distance) && distance < nearest)
				{
					hit = collider;
					nearest = distance;
				}
			}
			if (Input._mouseDown)
			{
				_pressed = hit;
				if (hit != null)
					SendToScripts(hit.gameObject, "OnMouseDown");
			}
			if (Input._mouseUp)
			{
				if (hit != null && hit == _pressed)
					SendToScripts(hit.gameObject, "OnMouseUpAsButton");
				_pressed = null;
			}
		}

		private static void SendToScripts(GameObject gameObject, string message)
		{
			foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
			{
				if (script.enabled)
					Send(script, message);
			}
		}

		/// <summary>
		/// Calls the method of that name with no parameters, found on the script's class or a base
		/// class, public or not. What it throws is logged, as the engine does.
		/// </summary>
		internal static void Send(MonoBehaviour script, string message)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null)
					continue;
				try
				{
					method.Invoke(script, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException);
				}
				return;
			}
		}

		/// <summary>
		/// Awake the first time the script is on an active object, then OnEnable when it is enabled.
		/// </summary>
		internal static void Wake(MonoBehaviour script)
		{
			if (!script._awoken)
			{
				script._awoken = true;
				Send(script, "Awake");
			}
			if (script.enabled)
				Send(script, "OnEnable");
		}

		/// <summary>
		/// The object and its active children became active (Awake, OnEnable) or inactive (OnDisable).
		/// </summary>
		internal static void Activate(GameObject gameObject, bool active)
		{
			foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
			{
				if (active)
					Wake(script);
				else if (script.enabled)
					Send(script, "OnDisable");
			}
			foreach (Transform child in gameObject.transform)
			{
				if (child.gameObject.activeSelf)
					Activate(child.gameObject, active);
			}
		}

		internal static void StartCoroutine(IEnumerator body)
		{
			Advance(new Routine { _body = body });
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds resumes it on the first frame that late,
		/// anything else on the next frame.
		/// </summary>
		private static void Advance(Routine routine)
		{
			bool more;
			try
			{
				more = routine._body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			_routines.Remove(routine);
			if (!more)
				return;
			var wait = routine._body.Current as WaitForSeconds;
			routine._frame = _frame;
			routine._until = wait == null ? 0 : Time.time + wait._seconds;
			_routines.Add(routine);
		}

		internal static Object[] Components(Type type, bool includeInactive)
		{
			return _objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o._components).Where(type.IsInstanceOfType).ToArray();
		}
	}
}
