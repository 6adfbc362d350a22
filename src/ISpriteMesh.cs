using UnityEngine;


/// <summary>
/// Represents a renderable sprite object.
/// </summary>
public interface ISpriteMesh
{
    void Init(); // Call after sprite is set.

    SpriteRoot sprite { get; set; }

	Texture texture { get; }
	Material material { get; }
	Vector3[] vertices { get; }
	Vector2[] uvs { get; }
    Vector2[] uvs2 { get; }
    /// <summary>
    /// True makes the mesh take its UVs from uvs2 rather than uvs.
    /// </summary>
    bool UseUV2 { get; set; } // should it use uv or uv2 in the mesh

	void UpdateVerts();
	void UpdateUVs();
	void UpdateColors( Color color );
	/// <summary>
	/// A true argument hides the sprite; IsHidden reports the state.
	/// </summary>
	void Hide( bool tf );
	bool IsHidden();
}
