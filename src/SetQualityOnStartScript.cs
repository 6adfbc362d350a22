/*
 * On start, applies the quality level numbered _qualityOnStart, including expensive changes.
 */
using UnityEngine;


public class SetQualityOnStartScript : MonoBehaviour
{
	public int _qualityOnStart = 4;



/// SCRIPT /// 

	void Start()
	{
		QualitySettings.SetQualityLevel(_qualityOnStart, true);
	}

	void Update()
	{

	}

}
