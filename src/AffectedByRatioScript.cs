using UnityEngine;


/**
 * This is the base class which should be inherited by any PlacementAdjustmentScript
 */
public class AffectedByRatioScript : MonoBehaviour
{
	///<summary>
	/// The original width where this gameobject and all child gameobjects were designed to fit
	///</summary>
	public float _originalWidth = 9;
	
	///<summary>
	/// The original height where this gameobject and all child gameobjects were designed to fit
	///</summary>
	public float _originalHeight = 16;



/// SCRIPT /// 

	///<summary>
	/// Querying whether current device dimension ratio has been changed or not
	///</summary>
	public virtual bool HasRatioChanged()
	{
		// Compares cross-products to avoid a division; exact float equality means any tiny
		// difference counts as changed.
		return _originalHeight * Screen.width != _originalWidth * Screen.height;
	}

}
