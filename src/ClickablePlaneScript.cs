/*
 * Turns touches and left mouse clicks into press and release events for one object by casting a
 * ray from the main camera and testing it against the world-space bounds of the renderer or
 * collider. Update polls input each frame. A press inside raises ClickedDown, and a release inside
 * raises ClickedUp and, if the press also started here, Clicked. A release anywhere else raises
 * ExternalClickedUp. The static ClickAuthorized switches polling off for every instance at once,
 * and IgnoreNextUp lets one release be skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class ClickablePlaneScript : MonoBehaviour 
{
	protected bool _clickedDownOnPlane = false;
	/// <summary>
	/// When both a renderer and a collider exist, true tests the renderer's bounds and false tests
	/// the collider's; with only one of them, that one is used.
	/// </summary>
	public bool _rendererPriority = true;
	
	
	private bool _ignoreNextUp = false;
	/// <summary>
	/// Reading the property clears the flag, so one true value suppresses exactly one release
	/// check.
	/// </summary>
	public bool IgnoreNextUp
	{
		get
		{
			bool buffer = _ignoreNextUp;
			_ignoreNextUp = false;
			return buffer;
		}
		set
		{
			_ignoreNextUp = value;
		}
	}
	
	
	
	/// <summary>
	/// Indexed by fingerId, which is why finger ids of 100 or more are rejected in Update; an entry
	/// marks a touch that began inside the bounds.
	/// </summary>
	public bool[] _pressedTouches;
	
	protected static bool _clickAuthorized = true;
	
	public static bool ClickAuthorized
	{
		get {return _clickAuthorized;}
		set{_clickAuthorized = value;}
	}
	
	public virtual event System.Action Clicked;
	public virtual event System.Action ClickedDown;
	public virtual event System.Action ClickedUp;
	public virtual event System.Action ExternalClickedUp;
	
	/// <summary>
	/// Attaching a handler to each event keeps the unchecked invocations below from hitting a null
	/// delegate. The ClickedUp handler turns a mouse release into Clicked, because
	/// _clickedDownOnPlane is still true while ClickedUp runs and is cleared only afterwards.
	/// </summary>
	public virtual void Start ()
	{
		IgnoreNextUp = false;
		
		ClickedUp += () =>
		{
			if(_clickedDownOnPlane)
				Click();
		};
		
		ExternalClickedUp += () =>
		{
			
		};
		
		ClickedDown += () =>
		{
			
		};
		
		Clicked += () =>
		{
			
		};
			
		_pressedTouches = new bool[100];	
	}
	
	public virtual void Update () 
	{
		if(!ClickAuthorized)
			return;
		
		if(Input.touchCount != 0)
		{
			for(int i=0; i<Input.touchCount; i++)
			{
				// Stops handling the remaining touches of this frame rather than index past the
				// 100-entry array.
				if(Input.touches[i].fingerId >= 100)
				{
					Debug.LogError("Warning : ClickablePlane - FingerID exceeded 100 !");
					break;
				}
					
				if(Input.touches[i].phase == TouchPhase.Canceled)
				{
					_pressedTouches[Input.touches[i].fingerId] = false;
				}
				else if(Input.touches[i].phase == TouchPhase.Began)
				{
					var ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
					var distance = 0f;
					
					var bounds = new Bounds();
					bool haveBounds = false;
					
					if(GetComponent<Renderer>() != null)
					{
						bounds = GetComponent<Renderer>().bounds;
						haveBounds = true;
					}
					
					if(GetComponent<Collider>() != null)
					{
						if(!haveBounds || !_rendererPriority)
						{
							bounds = GetComponent<Collider>().bounds;
							haveBounds = true;
						}
					}
					
					if(haveBounds)
					{
						if(bounds.IntersectRay(ray, out distance))
						{
							_pressedTouches[Input.touches[i].fingerId] = true;
							if(audio != null)
								audio.Play();
							ClickedDown();
						}
					}
				}
				else if(Input.touches[i].phase == TouchPhase.Ended)
				{
					// Each ended touch reads IgnoreNextUp, so a set flag is consumed by the first
					// ended touch of the frame only.
					if(!IgnoreNextUp)
					{
						var ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
						var distance = 0f;
						
						var bounds = new Bounds();
						bool haveBounds = false;
						
						if(GetComponent<Renderer>() != null)
						{
							bounds = GetComponent<Renderer>().bounds;
							haveBounds = true;
						}
						
						if(GetComponent<Collider>() != null)
						{
							if(!haveBounds || !_rendererPriority)
							{
								bounds = GetComponent<Collider>().bounds;
								haveBounds = true;
							}
						}
						
						if(haveBounds && bounds.IntersectRay(ray, out distance))
						{
							// On touch, the ClickedUp handler from Start does nothing unless a
							// mouse press set _clickedDownOnPlane; Clicked comes from the finger's
							// own pressed flag instead.
							ClickedUp();
							if(_pressedTouches[Input.touches[i].fingerId])
								Clicked();
						}
						else
						{
							// Raised for any ended touch outside the bounds, even one that never
							// pressed here.
							ExternalClickedUp();
						}
						
						_pressedTouches[Input.touches[i].fingerId] = false;
					}
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonDown (0)) 
			{
				var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				var distance = 0f;
				
				var bounds = new Bounds();
				bool haveBounds = false;
				
				if(GetComponent<Renderer>() != null)
				{
					bounds = GetComponent<Renderer>().bounds;
					haveBounds = true;
				}
				
				if(GetComponent<Collider>() != null)
				{
					if(!haveBounds || !_rendererPriority)
					{
						bounds = GetComponent<Collider>().bounds;
						haveBounds = true;
					}
				}
				
				if(haveBounds)
				{
					if(bounds.IntersectRay(ray, out distance))
					{
						_clickedDownOnPlane = true;
						if(audio != null)
							audio.Play();
						ClickedDown();
					}
				}
			}
		
			// The && order means IgnoreNextUp is read, and so cleared, only on the frame the
			// button is released.
			if(Input.GetMouseButtonUp(0) && !IgnoreNextUp) 
			{
				if(_clickedDownOnPlane)
				{
					var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					var distance = 0f;
					
					var bounds = new Bounds();
					bool haveBounds = false;
					
					if(GetComponent<Renderer>() != null)
					{
						bounds = GetComponent<Renderer>().bounds;
						haveBounds = true;
					}
					
					if(GetComponent<Collider>() != null)
					{
						if(!haveBounds || !_rendererPriority)
						{
							bounds = GetComponent<Collider>().bounds;
							haveBounds = true;
						}
					}
					
					if(haveBounds && bounds.IntersectRay(ray, out distance))
					{
						ClickedUp();
					}
					else
					{
						ExternalClickedUp();
					}
					
					_clickedDownOnPlane = false;
				}
				else
				{
					// A release with no press on this plane still counts as external, so every
					// instance sees ExternalClickedUp for releases elsewhere.
					ExternalClickedUp();
				}
			}
		}
	}
	
	public void Click()
	{
		Clicked();
	}
	
	/// <summary>
	/// Coroutine that raises ExternalClickedUp through this class's own event and then waits one
	/// frame.
	/// </summary>
	public IEnumerator ManualClickUp()
	{
		// Subclasses that override the events leave this class's own event without handlers.
		if(ExternalClickedUp != null)
			ExternalClickedUp();
		yield return null;
	}
}
