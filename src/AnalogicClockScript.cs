/*
 * Each frame, sets every assigned clock hand's rotation from the system time, turning it from
 * identity about the negative z axis; unassigned hands are skipped.
 */
using UnityEngine;

public class AnalogicClockScript : MonoBehaviour 
{	
	public GameObject _hourHand;
	public GameObject _minuteHand;
	public GameObject _secondHand;
	
	void Start () 
	{
		
	}
	
	public void OnEnable()
	{

	}
	
	void Update () 
	{
		// The time is read once, so the three hands show the same instant.
		System.DateTime now = System.DateTime.Now;
		if(_hourHand != null)
		{
			_hourHand.transform.rotation = Quaternion.identity;
			// Hour/6 × 180 is 30° per hour, so 15:00 gives 450°, the same pose as 90°; minutes do
			// not count, so this hand moves in hourly steps.
			_hourHand.transform.Rotate(Vector3.back, now.Hour/6.0f * 180, Space.Self);
		}
		
		if(_minuteHand != null)
		{
			_minuteHand.transform.rotation = Quaternion.identity;
			// Minute/30 × 180 is 6° per minute, so 15 minutes gives 90°.
			_minuteHand.transform.Rotate(Vector3.back, now.Minute/30.0f * 180, Space.Self);
		}
		
		if(_secondHand != null)
		{
			_secondHand.transform.rotation = Quaternion.identity;
			_secondHand.transform.Rotate(Vector3.back, now.Second/30.0f * 180, Space.Self);
		}
	}
}
