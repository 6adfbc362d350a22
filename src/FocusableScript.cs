/*
 * Gives a clickable object a focus state. A full click on its ClickablePlaneScript focuses it, and
 * a release elsewhere unfocuses it, raising Focused or UnFocused, whose handlers swap the
 * renderer's material to _focusedMaterial and back. ManualFocus and ManualUnFocus only set the
 * flag, without events or material changes.
 */
using UnityEngine;

[RequireComponent (typeof (ClickablePlaneScript))]
public class FocusableScript : MonoBehaviour 
{
	public Material _oldMaterial;
	public Material _focusedMaterial;
	
	private bool _gotFocus = false;
	public bool GotFocus 
	{
		get{return _gotFocus;}
		set{_gotFocus = value;}
	}
	
	public event System.Action Focused;
    public event System.Action UnFocused;
	
	public void ManualFocus()
	{	
		GotFocus = true;
	}
	
	public void ManualUnFocus()
	{	
		GotFocus = false;
	}
	
	public void Focus()
	{	
		Focused();	
	}
	
	public void UnFocus()
	{	
		UnFocused();
	}
	
	private bool _isStarted = false;
	public void Start ()
	{
		// Keeps the handlers from being attached twice if Start is called again.
		if(!_isStarted)
		{
			_isStarted = true;
			
			var clickablePlane = GetComponent<ClickablePlaneScript>();
			clickablePlane.Clicked += () =>
			{
				GotFocus = true;
				Focus();
			};
			
			clickablePlane.ExternalClickedUp += () =>
			{
				if(GotFocus)
				{
					GotFocus = false;
					UnFocus();
				}
			};
			
			Focused += () =>
			{
				// Saving only while _oldMaterial is null keeps a second Focused from overwriting
				// the stored original with the focus material.
				if(renderer != null && _focusedMaterial != null && GotFocus && _oldMaterial == null)
				{
					_oldMaterial = renderer.material;
					renderer.materials[0] = _focusedMaterial;
						renderer.material = _focusedMaterial;
				}
			};
			
			UnFocused += () =>
			{
				// Requiring a saved material means an unfocus without a prior swap leaves the
				// renderer untouched.
				if(renderer != null && _focusedMaterial != null && !GotFocus && _oldMaterial != null)
				{
					renderer.material = _oldMaterial;
					renderer.materials[0] = _oldMaterial;
					_oldMaterial = null;
				}
			};
		}
	}
}
