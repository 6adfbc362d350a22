/*
 * Shifts a portrait layout object along x so content designed for the _originalWidth by
 * _originalHeight ratio spreads across the current screen width. Start runs Adapt only when
 * HasRatioChanged reports a different ratio. Adapt scales an anchor x by (_originalHeight /
 * _originalWidth) * Screen.width / Screen.height. The anchor is the object's own x when it has a
 * collider and _colliderBased is set, or when it has a renderer; otherwise it is the outermost
 * child renderer on the object's side of the main camera. When an Animation component is present,
 * a newly created parent is inserted that carries the shift.
 */
using UnityEngine;


/**
 * The purpose of this script is to adjust a gameobject after changing the Unity player size.
 It is designed for front portrait orientation only.
 * It should be attached on any menu background root game object.
 */
public class AutoCenterPlacementAdjustmentScript : AffectedByRatioScript
{
	public bool _colliderBased = false;



/// SCRIPT /// 

	public void Start()
	{
		if (HasRatioChanged())
		{
			Adapt();
		}
	}

	public void Adapt()
	{
		int w = Screen.width;
		int h = Screen.height;

		Vector3 originalPosition = transform.position;

		if (this.collider != null && _colliderBased)
		{
			float sign = Mathf.Sign(Camera.main.transform.position.x - transform.position.x);

			if (sign == 1)
			{
				// The expression is evaluated left to right in float, so w / h is not truncated.
				// With the default 9 by 16 and a 1440 by 1920 screen, the factor is 16/9 *
				// 1440/1920 = 1.333, which turns x = 3 into x = 4.
				transform.position = new Vector3(transform.position.x * (this._originalHeight / this._originalWidth) * w / h,
					transform.position.y,
					transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x * (this._originalHeight / this._originalWidth) * w / h,
					transform.position.y,
					transform.position.z);
			}
		}
		else if (this.renderer != null)
		{
			float sign = Mathf.Sign(Camera.main.transform.position.x - transform.position.x);

			if (sign == 1)
			{
				transform.position = new Vector3(transform.position.x * (this._originalHeight / this._originalWidth) * w / h,
					transform.position.y,
					transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x * (this._originalHeight / this._originalWidth) * w / h,
					transform.position.y,
					transform.position.z);
			}
		}
		else
		{
			// Mathf.Sign returns 1 for zero, so an object exactly at the camera's x takes the
			// leftmost-child path.
			float sign = Mathf.Sign(Camera.main.transform.position.x - transform.position.x);

			if (sign == 1)
			{
				Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
				if (renderers.Length > 0)
				{
					float minX = renderers[0].transform.position.x;
					for (int i = 0; i < renderers.Length; i ++)
					{
						minX = minX > renderers [i].transform.position.x ? renderers [i].transform.position.x : minX;
					}

					// Only the leftmost child's position is scaled, and the object keeps its
					// offset from that child, so all children move together as one block.
					transform.position = new Vector3(minX * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - minX),
						transform.position.y,
						transform.position.z);
				}
			}
			else
			{
				Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
				if (renderers.Length > 0)
				{
					float maxX = renderers[0].transform.position.x;
					for (int i = 0; i < renderers.Length; i ++)
					{
						maxX = maxX < renderers [i].transform.position.x ? renderers [i].transform.position.x : maxX;
					}

					transform.position = new Vector3(maxX * (this._originalHeight / this._originalWidth) * w / h + (originalPosition.x - maxX),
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
