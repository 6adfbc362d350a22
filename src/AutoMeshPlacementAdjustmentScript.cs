/*
 * Moves a background object along x so its outer edge scales with the current screen ratio around
 * a reference view x, while the object keeps its own size. Start calls Adapt every time, with no
 * ratio check. When _useMainCamera is set, each call overwrites _referenceViewPosition with the
 * main camera position; otherwise the inspector value is used. Adapt measures the collider bounds,
 * the renderer bounds or the union of child renderer bounds. It then picks the edge facing away
 * from the reference, scales that edge's distance from the reference, and moves the object by the
 * same amount the edge moved. An Animation component gets a new parent carrying the shift.
 */
using UnityEngine;


/**
 * The purpose of this script is to adjust a gameobject after changing the Unity player size.
 It is designed for front portrait orientation only.
 * It should be attached on any main background root game object.
 */
public class AutoMeshPlacementAdjustmentScript : AffectedByRatioScript
{
	public bool _colliderBased = false;

	// Only with mesh placement
	public bool _useMainCamera = true;
	
	public Vector3 _referenceViewPosition = Vector3.zero;



/// SCRIPT /// 

	public void Start()
	{
		Adapt();
	}

	public void Adapt()
	{
		int w = Screen.width;
		int h = Screen.height;

		Vector3 originalPosition = transform.position;

		if (this.collider != null && _colliderBased)
		{
			if (this._useMainCamera)
				this._referenceViewPosition = Camera.main.transform.position;

			// Sign is 1 when the reference lies right of the bounds center or exactly on it, so
			// the object counts as left of the view and its min edge is scaled.
			float sign = Mathf.Sign(_referenceViewPosition.x - collider.bounds.center.x);

			if (sign == 1)
			{
				// With reference x 0, factor 1.333, bounds.min.x -3 and position x -1, this gives
				// -3 * 1.333 + (-1 + 3) + 0 = -2. The left edge lands at -4 and the object's width
				// is unchanged.
				transform.position = new Vector3(
					(collider.bounds.min.x - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - collider.bounds.min.x) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
			}
			else
			{
				transform.position = new Vector3(
					(collider.bounds.max.x - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - collider.bounds.max.x) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
			}
		}
		else if (this.renderer != null)
		{
			if (this._useMainCamera)
				this._referenceViewPosition = Camera.main.transform.position;

			float sign = Mathf.Sign(_referenceViewPosition.x - this.renderer.bounds.center.x);

			if (sign == 1)
			{
				transform.position = new Vector3(
					(this.renderer.bounds.min.x - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - this.renderer.bounds.min.x) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
			}
			else
			{
				transform.position = new Vector3(
					(this.renderer.bounds.max.x - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - this.renderer.bounds.max.x) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
			}
		}
		else
		{
			if (this._useMainCamera)
				this._referenceViewPosition = Camera.main.transform.position;

			// In this branch the side is decided from the transform's own x, while the edge comes
			// from the child renderer bounds.
			float sign = Mathf.Sign(_referenceViewPosition.x - transform.position.x);

			if (sign == 1)
			{
				Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
				if (renderers.Length > 0)
				{
					// The loop starts from the first renderer's min and keeps the smallest min.x
					// over all child renderers.
					float minX = renderers[0].bounds.min.x;
					for (int i = 0; i < renderers.Length; i ++)
					{
						minX = minX > renderers [i].bounds.min.x ? renderers [i].bounds.min.x : minX;
					}


				transform.position = new Vector3(
					(minX - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - minX) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
				}
			}
			else
			{
				Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
				if (renderers.Length > 0)
				{
					float maxX = renderers[0].bounds.max.x;
					for (int i = 0; i < renderers.Length; i ++)
					{
						maxX = maxX < renderers [i].bounds.max.x ? renderers [i].bounds.max.x : maxX;
					}
					
					
				transform.position = new Vector3(
					(maxX - this._referenceViewPosition.x) * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - maxX) + this._referenceViewPosition.x,
					transform.position.y,
					transform.position.z);
				}
			}
		}

		// If this is supposed to be animation wrapped root, make it react at the transform parent center 
		if (this.animation != null)
		{
			Transform realRootTransform = new GameObject("ResizedTransform").transform;
			realRootTransform.position = transform.parent != null ? transform.parent.position : new Vector3(0, 0, 0);
			realRootTransform.position += (transform.position - originalPosition);
			realRootTransform.rotation = Quaternion.identity;
			realRootTransform.parent = transform.parent;
			transform.parent = realRootTransform;
		}
	}

}
