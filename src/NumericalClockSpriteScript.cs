/*
 * Each frame writes the local time to up to three SpriteText fields for hours, minutes and
 * seconds. Any field left null is skipped.
 */
using System;

using UnityEngine;

public class NumericalClockSpriteScript : MonoBehaviour
{

	public SpriteText _hourText = null;

	public SpriteText _minuteText = null;

	public SpriteText _secondText = null;




/// SCRIPT /// 

	void Start()
	{

	}

	void Update()
	{
		// The time is read once, so the three fields show the same instant.
		DateTime now = DateTime.Now;
		if (_hourText != null)
		{
			_hourText.Text = now.Hour.ToString();
			// Single-digit values get a leading zero, so 7 becomes "07". Hours run from 0 to 23,
			// giving a two-digit 24-hour display.
			if (_hourText.Text.Length == 1)
			{
				_hourText.Text = "0" + _hourText.Text;
			}
		}

		if (_minuteText != null)
		{
			_minuteText.Text = now.Minute.ToString();
			if (_minuteText.Text.Length == 1)
			{
				_minuteText.Text = "0" + _minuteText.Text;
			}
		}

		if (_secondText != null)
		{
			_secondText.Text = now.Second.ToString();
			if (_secondText.Text.Length == 1)
			{
				_secondText.Text = "0" + _secondText.Text;
			}
		}
	}

}
