/*
 * Lets a panel be dragged with the mouse along chosen axes and, with auto-scroll on, animated at a
 * set pace from a begin to an end local position. Start works out the travel and the time for each
 * axis, then hooks the ClickablePlaneScript press and release events. A press drops any scroll
 * clip and enters drag mode; a release leaves it and, with auto-scroll, rebuilds the clip from
 * wherever the panel now sits. Update moves the panel while dragging, cancels other clickable
 * planes once the drag passes a threshold, and keeps the local position between the two ends.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(ClickablePlaneScript))]
public class DraggableMenuScript : MonoBehaviour {
	public bool _dragX;
	public bool _dragY = true;
	public bool _dragZ;
	public bool _autoScroll;
	public Vector3 _beginPosition;
	public Vector3 _endPosition;
	/// <summary>
	/// Seconds per unit of travel on each axis; Start multiplies it by that axis's distance to get
	/// the full scroll time.
	/// </summary>
	public Vector3 _speed;
	public float _dragSpeed = 1f;
	public bool _desactivateClickableChildren = true;
	/// <summary>
	/// Threshold on the drag vector, measured in fractions of the screen rather than pixels.
	/// </summary>
	public float _desactivationDelta = 0.1f;
	
	/// <summary>
	/// Set when the threshold is crossed and cleared on release, so other planes are cancelled at
	/// most once per drag.
	/// </summary>
	private ClickablePlaneScript[] _desactivatedClickablePlanes;
	private Vector3 _distance;
	private Vector3 _totalTime;
	private ClickablePlaneScript _cps;
	private Vector3 _dragStartPosition;
	private Vector3 _dragMouseStartPosition;
	private bool _dragMode;
	
	void Start () {
		_distance = _endPosition - _beginPosition;
		// Example: begin y 0, end y 10 and speed y 0.5 give a distance of 10 and a full scroll of
		// 5 seconds.
		_totalTime = new Vector3(Mathf.Abs(_distance.x)*_speed.x,Mathf.Abs(_distance.y)*_speed.y,Mathf.Abs(_distance.z)*_speed.z);
		_cps = GetComponent<ClickablePlaneScript>();
		_cps.ClickedDown += delegate {
			MenuGroupScript mgs = GetComponent<MenuGroupScript>();
			// A drag starts only when the object has no MenuGroupScript or that menu is enabled.
			if(mgs == null || mgs.enabled) {
				if(animation.GetClip("ScrollAnimation")!=null) {
					animation.RemoveClip("ScrollAnimation");
				}
				_dragStartPosition = transform.position;
				_dragMouseStartPosition = Input.mousePosition;
				_dragMode = true;
			}	
		};
		System.Action release = delegate {
			if(_desactivatedClickablePlanes!=null) {
				_desactivatedClickablePlanes = null;
			}
			_dragMode = false;
			if(_autoScroll) {
				CreateScrollAnimation();
				animation.Play("ScrollAnimation");
			}
		};
		_cps.ClickedUp += release;
		// A release off the panel ends a drag the same way.
		_cps.ExternalClickedUp += delegate {
			if(_dragMode) {
				release();
			}
		};
		
		if(_autoScroll) {
            CreateAndStartAnimation();
        }
	}
	
	// Create an animation that scrolls the object from its present position
	// to the end position
	private void CreateScrollAnimation() {
		
		// Create an animation clip
		AnimationClip ac = new AnimationClip();
		
		// Calculate the X component
		if(_distance.x != 0) {
			// The curve runs for the share of the full time still left: in the 5-second example, a
			// panel at y 4 has covered 0.4 of the way and reaches 10 after 3 seconds. An axis with
			// zero distance gets no curve, which also avoids dividing by zero.
			AnimationCurve ax = AnimationCurve.Linear(0,transform.localPosition.x,_totalTime.x-Mathf.Abs(((transform.localPosition.x-_beginPosition.x)/_distance.x))*_totalTime.x,_endPosition.x);
			ac.SetCurve(string.Empty,typeof(Transform),"localPosition.x",ax);
		}
		
		// Calculate the Y component
		if(_distance.y != 0) {
			AnimationCurve ay = AnimationCurve.Linear(0,transform.localPosition.y,_totalTime.y-Mathf.Abs(((transform.localPosition.y-_beginPosition.y)/_distance.y))*_totalTime.y,_endPosition.y);
			ac.SetCurve(string.Empty,typeof(Transform),"localPosition.y",ay);
		}
		
		// Calculate the Z component
		if(_distance.z != 0) {
			AnimationCurve az = AnimationCurve.Linear(0,transform.localPosition.z,_totalTime.z-Mathf.Abs(((transform.localPosition.z-_beginPosition.z)/_distance.z))*_totalTime.z,_endPosition.z);
			ac.SetCurve(string.Empty,typeof(Transform),"localPosition.z",az);
		}
		
		// Then add that clip (no autoplay)
		if(animation.GetClip("ScrollAnimation")!=null) {
			animation.RemoveClip("ScrollAnimation");
		}
		// AddClip only registers the clip; each caller decides whether to play it.
		animation.AddClip(ac,"ScrollAnimation");
	}
		
	private void OnEnable() {
		if(_autoScroll) {
            CreateAndStartAnimation();
        }
	}
	
    public void CreateAndStartAnimation() {
        // Starting from the begin position gives each axis its full scroll time.
        transform.localPosition = _beginPosition;
		CreateScrollAnimation();
	    animation.Play("ScrollAnimation");
    }
	
	void Update() {
		if(_dragMode) {
			// Mouse travel is scaled to fractions of the screen, so on a 1920-pixel-wide screen a
			// 192-pixel move shifts x by 0.1 times _dragSpeed from the world position saved on
			// press.
			Vector3 dragCurrent = new Vector3((Input.mousePosition.x-_dragMouseStartPosition.x)/Screen.width,(Input.mousePosition.y-_dragMouseStartPosition.y)/Screen.height,(Input.mousePosition.z-_dragMouseStartPosition.z)/Mathf.Max(Screen.height,Screen.width));
			float newX = _dragX?_dragStartPosition.x + dragCurrent.x*_dragSpeed:transform.position.x;
			float newY = _dragY?_dragStartPosition.y + dragCurrent.y*_dragSpeed:transform.position.y;
			float newZ = _dragZ?_dragStartPosition.z + dragCurrent.z*_dragSpeed:transform.position.z;
			transform.position = new Vector3(newX,newY,newZ);
			if(_desactivatedClickablePlanes == null && dragCurrent.magnitude >= _desactivationDelta && _desactivateClickableChildren) {
				// Every other enabled ClickablePlaneScript in the scene is flagged with
				// IgnoreNextUp and given a ManualClickUp coroutine.
				_desactivatedClickablePlanes = (from ClickablePlaneScript cp in FindObjectsOfType(typeof(ClickablePlaneScript)) where cp.enabled && cp != GetComponent<ClickablePlaneScript>() select cp).ToArray();
				foreach(ClickablePlaneScript cp in _desactivatedClickablePlanes) {
					cp.IgnoreNextUp = true;
					StartCoroutine(cp.ManualClickUp());
				}
			}
		}
		
        // Each bound is tested after multiplying by the axis's direction sign, so the same tests
        // work whether the end lies above or below the begin. The end bound is tested at 99% of
        // its value, and Mathf.Sign returns 1 for an axis with zero distance.
        if(Mathf.Sign(_distance.x)*transform.localPosition.x > Mathf.Sign(_distance.x)*(_endPosition.x*(1-0.01f))
        || Mathf.Sign(_distance.x)*transform.localPosition.x < Mathf.Sign(_distance.x)*_beginPosition.x
        || Mathf.Sign(_distance.y)*transform.localPosition.y > Mathf.Sign(_distance.y)*(_endPosition.y*(1-0.01f))
        || Mathf.Sign(_distance.y)*transform.localPosition.y < Mathf.Sign(_distance.y)*_beginPosition.y
        || Mathf.Sign(_distance.z)*transform.localPosition.z > Mathf.Sign(_distance.z)*(_endPosition.z*(1-0.01f))
        || Mathf.Sign(_distance.z)*transform.localPosition.z < Mathf.Sign(_distance.z)*_beginPosition.z
        ) {
            // Clamped in local space, like the test above and the scroll clip, so a moved parent
            // keeps the bounds.
            transform.localPosition = new Vector3(
				Mathf.Clamp(transform.localPosition.x, Mathf.Sign(_distance.x)<0?_endPosition.x:_beginPosition.x, Mathf.Sign(_distance.x)<0?_beginPosition.x:_endPosition.x),
				Mathf.Clamp(transform.localPosition.y, Mathf.Sign(_distance.y)<0?_endPosition.y:_beginPosition.y, Mathf.Sign(_distance.y)<0?_beginPosition.y:_endPosition.y),
				Mathf.Clamp(transform.localPosition.z, Mathf.Sign(_distance.z)<0?_endPosition.z:_beginPosition.z, Mathf.Sign(_distance.z)<0?_beginPosition.z:_endPosition.z)
			);
		}
	}
}
