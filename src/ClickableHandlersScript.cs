/*
 * Reports clicks through Unity's own mouse callbacks instead of the base class's per-frame ray
 * polling. A press raises ClickedDown, and a release over the same collider raises ClickedUp and
 * then Clicked, each also logged. Start and Update override the base ones without calling them, so
 * none of the base wiring runs.
 */
using UnityEngine;

public class ClickableHandlersScript : ClickablePlaneScript
{
	/// <summary>
	/// Handlers added through a ClickablePlaneScript reference reach these overriding events
	/// because the event accessors are virtual.
	/// </summary>
	public override event System.Action Clicked;
	public override event System.Action ClickedDown;
	public override event System.Action ClickedUp;
	public override event System.Action ExternalClickedUp;
	
	public override void Start ()
	{
		Debug.LogWarning("WTFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

		ClickedUp += () =>
		{
			Debug.LogWarning("I'm Up Clicked :" + name);
		};
		
		ExternalClickedUp += () =>
		{
			
		};
		
		ClickedDown += () =>
		{
			Debug.LogWarning("I'm Down Clicked :" + name);
		};
		
		Clicked += () =>
		{
			Debug.LogWarning("I'm Full Clicked :" + name);
		};
			
	}
	
	public override void Update ()
	{
	}	

	public void OnMouseDown()
	{
		if(audio != null)
			audio.Play();
		ClickedDown();
	}
	
	void OnMouseUpAsButton()
	{
		ClickedUp();
		Clicked();
	}
}
