/*
 * Acts as a mouse-only toggle. A press and release both inside the MeshRenderer bounds flip
 * _toggled and raise Toggled or Untoggled, which in turn raise ClickedDown or ClickedUp, so
 * press-style listeners show the toggle state. It replaces the base Start and Update, so neither
 * the touch path nor IgnoreNextUp applies here.
 */
using UnityEngine;

public class ToggleablePlaneScript : ClickablePlaneScript
{
	protected bool _toggled;
	
	private bool _isStarted = false;
	
	public bool IsToggled
	{
		get
		{
			return _toggled;
		}
		set
		{
			if(value)
				ManualToggle();
			else
				ManualUntoggle();
		}
	}
	
	public virtual event System.Action Untoggled;
	public override event System.Action ClickedDown;
	public override event System.Action ClickedUp;
	public override event System.Action ExternalClickedUp;
	public virtual event System.Action Toggled;

	public override void Start ()
	{
		if(!_isStarted)
		{
			_isStarted = true;
			
			ClickedDown += () =>
			{
				
			};
			
			ClickedUp += () =>
			{
				
			};
			
			ExternalClickedUp += () =>
			{
				
			};
			
			Untoggled += () =>
			{
				ClickedUp();
			};
			Toggled += () =>
			{
				ClickedDown();
			};
		}
	}
	
	public override void Update ()
	{
		if(!ClickAuthorized)
			return;
		
		if(Input.GetMouseButtonDown (0)) 
		{
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			var distance = 0f;
			
			Bounds b = this.GetComponent<MeshRenderer>().bounds;
			if(b.IntersectRay(ray, out distance))
			{
				_clickedDownOnPlane = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0)) 
		{
			if(_clickedDownOnPlane)
			{
				var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				var distance = 0f;
			
				if(this.GetComponent<MeshRenderer>().bounds.IntersectRay(ray, out distance))
				{
					if(_toggled)
					{
						_toggled = false;
						Untoggled();
					}
					else
					{
						_toggled = true;
						Toggled();
					}
				}
				else
				{
					// A release outside after a press inside raises ExternalClickedUp only while
					// untoggled, leaving a toggled plane as it is.
					if(!_toggled)
						ExternalClickedUp();
				}
			}
			_clickedDownOnPlane = false;
		}
	}	
	
	public void Untoggle()
	{
		Untoggled();
	}
	
	/// <summary>
	/// Raises Toggled, and through it ClickedDown, without changing _toggled.
	/// </summary>
	public void Toggle()
	{
		Toggled();
	}
	
	public void ManualUntoggle()
	{
		if(!_isStarted)
			Start();
		if(_toggled)
		{
			_toggled = false;
			ClickedUp();
		}
	}
	
	public void ManualToggle()
	{
		// Start runs first when needed, so the events have handlers even if IsToggled is set
		// before Unity calls Start; ClickedDown is raised directly rather than through Toggled.
		if(!_isStarted)
			Start();
		if(!_toggled)
		{
			_toggled = true;
			ClickedDown();
		}
	}
}
