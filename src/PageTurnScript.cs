/*
 * Lets a page be dragged sideways and, past a threshold, turned. A press reported by the
 * ClickablePlaneScript records the page position and the pointer start, taken from the first
 * active touch or the mouse. Update then moves the page along x by the scaled pointer offset, only
 * in an allowed direction. Reaching _delta stops the drag and plays the neighbouring page's
 * animation and this page's exit animation; releasing before that snaps the page back.
 */
using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
public class PageTurnScript : MonoBehaviour 
{
	public GameObject _rightPage;
	public GameObject _leftPage;

	public string _rightPageAnimation;
	public string _leftPageAnimation;

	public string _thisExitLeftAnimation;
	public string _thisExitRightAnimation;

	public float _returnTime;
	public float _dragSpeed;
	public float _delta;

	public bool _turnRight;
	public bool _turnLeft;

	private bool _isDragging = false;
	private Vector3 _initialPosition;

	private Vector3 _mouseInitialPosition;
	private Vector3 _touchPosition;
	private bool _isTouch;
	private int _touchId;
	
	
	void Start ()
	{
		_initialPosition = transform.position;

		GetComponent<ClickablePlaneScript>().ClickedDown += () =>
		{
			// Presses during this page's own animation are ignored, so no drag starts mid-turn.
			if (animation.isPlaying)
				return;
			
			_initialPosition = transform.position;

			if(Input.touches!=null && Input.touches.Length > 0)
			{
				Touch myTouch = new Touch();
				
				// Only the first touch that is beginning, moving or held is tracked for the rest
				// of the drag.
				foreach(Touch t in Input.touches)
				{
					if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
					{
						myTouch = t;
						break;
					}
				}
				
				_touchId = myTouch.fingerId;
				_mouseInitialPosition = myTouch.position;
				_touchPosition = _mouseInitialPosition;
				_isTouch = true;
			}
			else
			{
				_mouseInitialPosition = Input.mousePosition;
				_isTouch = false;
			}
			
			_isDragging = true;
		};	
		
		GetComponent<ClickablePlaneScript>().ClickedUp += () =>
		{
			if(_isDragging)
				transform.position = _initialPosition;
					
			_mouseInitialPosition = Vector3.zero;
			_isDragging = false;
			_isTouch = false;
		};
		
		GetComponent<ClickablePlaneScript>().ExternalClickedUp += () =>
		{
			if(_isDragging)
				transform.position = _initialPosition;
			
			_mouseInitialPosition = Vector3.zero;
			_isDragging = false;
			_isTouch = false;
		};
	}
	
	void Update ()
	{	
		if(_isDragging)
		{	
			var dragVector = Vector3.zero;
			
			if(!_isTouch)
				dragVector = (Input.mousePosition - _mouseInitialPosition)/Screen.height * _dragSpeed;
			else
			{	
				var myTouch = new Touch();
				foreach(Touch t in Input.touches)
				{
					if(t.fingerId == _touchId)
					{
						myTouch = t;
						break;
					}
				}
				_touchPosition = new Vector3(myTouch.position.x, myTouch.position.y);
				dragVector = (_touchPosition - _mouseInitialPosition)/Screen.height * _dragSpeed;
			}
			
			// Movement is along x only; dragging right needs _turnRight and dragging left needs
			// _turnLeft, otherwise the page stays where it was.
			if((dragVector.x > 0 && _turnRight) || (dragVector.x < 0 && _turnLeft))
				transform.position =  new Vector3(dragVector.x,0,0) + _initialPosition;
			
			// With _delta 0.5, a drag of 0.6 clamps the page to 0.5 and triggers the right turn,
			// which plays the left page's animation.
			if(dragVector.x >= _delta && _turnRight)
			{
				transform.position =  new Vector3(_delta,0,0) + _initialPosition;
				_isDragging = false;
				_leftPage.animation.Play(_leftPageAnimation);
				this.animation.Play(_thisExitRightAnimation);
				
				_mouseInitialPosition = Vector3.zero;
				_isDragging = false;
				_isTouch = false;
			}

			if(dragVector.x <= -_delta && _turnLeft)
			{
				transform.position =  new Vector3(-_delta,0,0) + _initialPosition;
				_isDragging = false;
				_rightPage.animation.Play(_rightPageAnimation);
				this.animation.Play(_thisExitLeftAnimation);
				
				_mouseInitialPosition = Vector3.zero;
				_isDragging = false;
				_isTouch = false;
			}
		}
	}
}
