// Stand-in for the Unity engine (4.x API): legacy Animation clips whose curves drive the
// transform's localPosition.x / .y / .z, and the WaitForSeconds yield.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationCurve
	{
		private float _startTime;
		private float _startValue;
		internal float _endTime;
		private float _endValue;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { _startTime = timeStart, _startValue = valueStart, _endTime = timeEnd, _endValue = valueEnd };
		}

		/// <summary>
		/// Linear between the keys, held at the ends.
		/// </summary>
		public float Evaluate(float time)
		{
			if (time <= _startTime)
				return _startValue;
			if (time >= _endTime)
				return _endValue;
			return _startValue + (_endValue - _startValue) * (time - _startTime) / (_endTime - _startTime);
		}
	}

	public class AnimationClip : Object
	{
		internal readonly Dictionary<string, AnimationCurve> _curves = new Dictionary<string, AnimationCurve>();

		/// <summary>
		/// The time of the curves' last key.
		/// </summary>
		public float length
		{
			get { return _curves.Count == 0 ? 0 : _curves.Values.Max(c => c._endTime); }
		}

		/// <summary>
		/// The curves always drive the animated object's own Transform.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			_curves[propertyName] = curve;
		}
	}

	public class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			_clip = clip;
		}

		internal readonly AnimationClip _clip;
		internal float _time;

		public string name { get; private set; }

		/// <summary>
		/// True while this state plays.
		/// </summary>
		public bool enabled { get; internal set; }
	}

	/// <summary>
	/// Plays one clip at a time; enumerating it gives its states.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> _states = new List<AnimationState>();

		public bool isPlaying
		{
			get { return _states.Any(s => s.enabled); }
		}

		public AnimationState this[string name]
		{
			get { return _states.FirstOrDefault(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			_states.Add(new AnimationState(newName, clip));
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state._clip;
		}

		public void RemoveClip(string clipName)
		{
			_states.RemoveAll(s => s.name == clipName);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			Stop();
			state._time = 0;
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in _states)
				state.enabled = false;
		}

		public IEnumerator GetEnumerator()
		{
			return _states.GetEnumerator();
		}

		/// <summary>
		/// Advances the playing clip, sets the position from its curves and stops once its length
		/// has passed.
		/// </summary>
		internal void Step(float seconds)
		{
			AnimationState state = _states.FirstOrDefault(s => s.enabled);
			if (state == null)
				return;
			state._time += seconds;
			Vector3 p = transform.localPosition;
			foreach (KeyValuePair<string, AnimationCurve> curve in state._clip._curves)
			{
				float value = curve.Value.Evaluate(state._time);
				if (curve.Key == "localPosition.x")
					p.x = value;
				else if (curve.Key == "localPosition.y")
					p.y = value;
				else if (curve.Key == "localPosition.z")
					p.z = value;
			}
			transform.localPosition = p;
			if (state._time >= state._clip.length)
				state.enabled = false;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}
}
