/*
 * Shows _pushedMaterial while its ClickablePlaneScript is held and restores the saved material on
 * any release. On a ToggleablePlaneScript, ClickedDown fires on toggle and ClickedUp on untoggle,
 * so the pushed look follows the toggle state; Start applies that look at once if the plane is
 * already toggled.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
[RequireComponent (typeof(ClickablePlaneScript))]
public class PushedButtonScript : MonoBehaviour 
{
	public Material _pushedMaterial;
	public Material _oldMaterial;
	public float _pushedTime = 0.2f;
	
	/// <summary>
	/// Restores a material that was still saved when the object was last disabled while pushed.
	/// </summary>
	void OnEnable()
	{
		if(_oldMaterial != null)
		{
			renderer.material = _oldMaterial;
			_oldMaterial = null;
		}
	}

	void Start ()
	{
		if(GetComponent<ToggleablePlaneScript>() != null && GetComponent<ToggleablePlaneScript>().IsToggled)
		{
			_oldMaterial = renderer.material;
			renderer.material = _pushedMaterial;
		}
		
		GetComponent<ClickablePlaneScript>().ClickedDown += () =>
		{
			if(audio != null)
				audio.Play();
			
			// Saving only when nothing is saved keeps repeated presses from storing the pushed
			// material as the original.
			if(_pushedMaterial != null && _oldMaterial == null)
			{
				_oldMaterial = renderer.material;
				renderer.material = _pushedMaterial;
			}
		};	
		
		GetComponent<ClickablePlaneScript>().ClickedUp += () =>
		{
			if(_pushedMaterial != null && _oldMaterial != null)
			{
				renderer.material = _oldMaterial;
				_oldMaterial = null;
			}
		};
		
		GetComponent<ClickablePlaneScript>().ExternalClickedUp += () =>
		{
			if(_pushedMaterial != null && _oldMaterial != null)
			{
				renderer.material = _oldMaterial;
				_oldMaterial = null;
			}
		};
	}
}
