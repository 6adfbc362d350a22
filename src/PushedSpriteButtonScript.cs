/*
 * Plays the PackedSprite animation named _pushedState on press and _normalState on any release,
 * starts pushed when a ToggleablePlaneScript is already toggled, and returns to the normal state
 * whenever enabled.
 */
using UnityEngine;

public class PushedSpriteButtonScript : MonoBehaviour 
{
	public string _normalState;
	public string _pushedState;
	public float _pushedTime = 0.2f;
	
	private ClickablePlaneScript _clickablePlane;
	private PackedSprite _sprite;
	
	/// <summary>
	/// Caching in Awake lets OnEnable, which runs before Start, use the components.
	/// </summary>
	void Awake()
	{
		if(_clickablePlane == null)
			_clickablePlane = GetComponent<ClickablePlaneScript>();
		if(_sprite == null)
			_sprite = GetComponent<PackedSprite>();
	}
	
	void OnEnable()
	{
		if(_clickablePlane != null && _sprite.GetAnim(_normalState) != null)
				_sprite.PlayAnim(_normalState);
	}

	void Start ()
	{
		if(GetComponent<ToggleablePlaneScript>() != null && GetComponent<ToggleablePlaneScript>().IsToggled && _sprite.GetAnim(_pushedState) != null)
		{
			_sprite.PlayAnim(_pushedState);
		}
		
		GetComponent<ClickablePlaneScript>().ClickedDown += () =>
		{
			if(audio != null)
				audio.Play();
			// Each play is skipped when GetAnim returns null for that name.
			if(_sprite.GetAnim(_pushedState) != null)
				_sprite.PlayAnim(_pushedState);
		};	
		
		GetComponent<ClickablePlaneScript>().ClickedUp += () =>
		{
			if(_sprite.GetAnim(_normalState) != null)
				_sprite.PlayAnim(_normalState);
		};
		
		GetComponent<ClickablePlaneScript>().ExternalClickedUp += () =>
		{
			if(_sprite.GetAnim(_normalState) != null)
				_sprite.PlayAnim(_normalState);
		};
	}
}
