/*
 * Records the world positions of this object and its active descendants in Start and restores them
 * on every later enable; the first OnEnable runs before Start and finds no record.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RepositionOnEnableScript : MonoBehaviour 
{
	public Dictionary<Transform, Vector3> _initialPositions;
	
	void Start ()
	{
		_initialPositions = GetComponentsInChildren<Transform>().Aggregate(new Dictionary<Transform, Vector3>(), (dico, t) => 
		{
			dico.Add(t, t.position);
			return dico;
		});
	}
	
	void OnEnable()
	{
		if(_initialPositions != null)
		{
			foreach(var transformBase in _initialPositions)
				transformBase.Key.position = transformBase.Value;
		}
	}
}
