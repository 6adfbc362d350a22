/*
 * Builds a quad sized to the main texture's aspect ratio whenever MainMaterial is set, then puts
 * that material on the renderer. For a square texture, FindRealRatio looks for transparent padding
 * around the picture and trims both the quad's proportions and its UVs to the opaque part.
 * ResetMesh writes vertices, UVs and triangles into the mesh filter's shared mesh.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class PlaneFromTextureScript : MonoBehaviour 
{
	private Material _mainMaterial;
	
	private float _ratioX;
	private float _ratioY;
	private float _deletedRatioX;
	private float _deletedRatioY;
	private bool _squareTexture;
	private bool _portrait;
	
	public Material MainMaterial
	{ 
		get
		{
			return _mainMaterial;
		}
		set 
		{
			_squareTexture = false;
			_portrait = false;
			if(_mainMaterial == value)
				return;
		
			_mainMaterial = value;
			if(_mainMaterial != null && _mainMaterial.mainTexture != null)
			{
				_ratioX = _mainMaterial.mainTexture.width;
				_ratioY = _mainMaterial.mainTexture.height;
				if(_ratioX == _ratioY)
						FindRealRatio();
			}
			
			ResetMesh();
		}
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Scans row 12 from the left for the first opaque column i and treats the picture as portrait
	/// with i transparent columns on each side. If that row is fully transparent, it scans column 0
	/// from the bottom for the first opaque row and treats the picture as landscape with i rows
	/// trimmed at top and bottom. If neither scan finds anything, the ratios stay equal and the
	/// full UV square is used.
	/// </summary>
	private void FindRealRatio()
	{
		Texture2D t = _mainMaterial.mainTexture as Texture2D;
		for(int i = 0; i < t.height; i++)
		{
			if(t.GetPixel(i, 12).a != 0)
			{
				_ratioX = t.width - i*2;
				_ratioY = t.height;
				_deletedRatioX = i/(float)t.width;
				_squareTexture = true;
				_portrait = true;
				return;
			}
		}
		for(int i = 0; i < t.height; i++)
		{
			if(t.GetPixel(0, i).a != 0)
			{
				_ratioX = t.width;
				_ratioY = t.height - i*2;
				// For a 512×512 texture whose first opaque row is 128, this gives 512×256 and
				// _deletedRatioY 0.25, so V runs from 0.25 to 0.75.
				_deletedRatioY = i/(float)t.height;
				_squareTexture = true;
				_portrait = false;
				return;
			}
		}
	}
	
	private void ResetMesh ()
	{
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		if(filter == null)
			filter = gameObject.AddComponent<MeshFilter>();
		if(filter.sharedMesh == null)
			filter.sharedMesh = new Mesh();
			
		// Clearing first means a missing material or texture leaves an empty mesh.
		filter.sharedMesh.Clear ();
	
			if(_mainMaterial == null || _mainMaterial.mainTexture == null)
				return;
	
			// Half-extents normalised so the longer side spans 1 unit, e.g. 400x512 gives
			// halfWidth ≈ 0.39 against a height of ±0.5.
			float halfWidth = _ratioX/_ratioY/2f;
			float halfHeight =  _ratioY/_ratioX/2f;
	
			// Non-square textures never set _portrait, so they take the landscape layout with
			// width fixed at 1; 400×800 gives halfHeight 1, a quad two units tall.
			if(_portrait)
			{
				filter.sharedMesh.vertices = new Vector3[]{
					new Vector3(-halfWidth, 0.5f, 0),
					new Vector3(halfWidth, 0.5f, 0),
					new Vector3(-halfWidth, -0.5f, 0),
					new Vector3(halfWidth, -0.5f, 0),
				};
			}
			else
			{
				filter.sharedMesh.vertices = new Vector3[]{
					new Vector3(-0.5f, halfHeight, 0),
					new Vector3(0.5f, halfHeight, 0),
					new Vector3(-0.5f, -halfHeight, 0),
					new Vector3(0.5f, -halfHeight, 0),
				};
			}
			if(_squareTexture)
			{
				if(_portrait)
				{
					filter.sharedMesh.uv = new Vector2[]{
						new Vector2(_deletedRatioX, 1),
						new Vector2(1 - _deletedRatioX, 1),
						new Vector2(_deletedRatioX, 0),
						new Vector2(1 - _deletedRatioX, 0)
					};
				}
				else
				{
					filter.sharedMesh.uv = new Vector2[]{
						new Vector2(0, 1 - _deletedRatioY),
						new Vector2(1, 1 - _deletedRatioY),
						new Vector2(0, _deletedRatioY),
						new Vector2(1, _deletedRatioY)
					};
				}
			}
			else
			{
				filter.sharedMesh.uv = new Vector2[]{
					new Vector2(0, 1),
					new Vector2(1, 1),
					new Vector2(0, 0),
					new Vector2(1, 0)
				};
			}
					
			
			// Vertices are top-left, top-right, bottom-left, bottom-right; both triangles wind
			// clockwise as seen from negative z, the side Unity renders.
			filter.sharedMesh.triangles = new int[]{0, 1, 2, 3, 2, 1};	
				
			filter.sharedMesh.RecalculateBounds();
			filter.sharedMesh.RecalculateNormals();
				
		renderer.sharedMaterial = _mainMaterial;
		renderer.sharedMaterials[0] = _mainMaterial;
	}
}
