/// <summary>
/// Animatable sprite contract: StepAnim advances by the given time, and prev and next link items
/// into a list.
/// </summary>
public interface ISpriteAnimatable
{
	bool StepAnim( float time );

    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}
