using UnityEngine;


/// <summary>
/// The interface a component must have to be able to pack a bunch of sprites into one texture.
/// </summary>
public interface ISpriteAggregator
{
    /// <summary>
    /// The three delegates give editor asset lookups in both directions, plus loading.
    /// </summary>
    void Aggregate( PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid );
    Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    /// <summary>
    /// Reports a failure through errString.
    /// </summary>
    Material GetPackedMaterial( out string errString );
    CSpriteFrame DefaultFrame { get; }
    void SetUVs( Rect uvs );
    GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
