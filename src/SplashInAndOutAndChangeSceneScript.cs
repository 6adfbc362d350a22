using UnityEngine;


/**
 * This class receives on click event and change scene. This also reacts to animation finish event 
 * from an animation (the action was done in the Unity Animation Editor).
 */
public class SplashInAndOutAndChangeSceneScript : MonoBehaviour
{
	public string _nextScene;

	public bool _skipOnClick = true;



/// SCRIPT /// 

	public void Start()
	{
		if (_skipOnClick)
		{
			// Clicking skips the splash only when a ClickablePlaneScript sits on the same object;
			// without one, ChangeScene must be called some other way.
			ClickablePlaneScript clickablePlaneScript = GetComponent<ClickablePlaneScript>();

			if (clickablePlaneScript != null)
			{
				clickablePlaneScript.Clicked += () =>
				{
					ChangeScene();
				};
			}
		}
	}

	///<summary>
	/// Call this function when you want to change scene
	///</summary>
	public void ChangeScene()
	{
		// _nextScene must name a scene included in the build.
		Application.LoadLevel(_nextScene);
	}

}
