/*
 * Sets the application's target frame rate to 60 on start; Update does nothing.
 */
using UnityEngine;

public class SetMaxFramerateOnStartScript : MonoBehaviour
{

	void Start()
	{
        Application.targetFrameRate = 60;
	}

	void Update()
	{

	}

}
