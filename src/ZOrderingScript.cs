/*
 * On start, makes this object's camera sort transparent objects orthographically.
 */
using UnityEngine;


public class ZOrderingScript : MonoBehaviour
{



/// SCRIPT /// 

	void Start()
	{
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}

	void Update()
	{

	}

}
