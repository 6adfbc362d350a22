// Stand-in for the sprite and GUI toolkit's sprites: a sprite holding named animations, one of
// which plays, with no atlas or frames drawn.
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	/// <summary>
	/// Only named by ISpritePackable.
	/// </summary>
	public enum ANCHOR_METHOD
	{
	}
}

public class TextureAnim
{
	public string name;
}

public class PackedSprite : SpriteRoot
{
	public TextureAnim[] animations = new TextureAnim[0];

	/// <summary>
	/// The animation that PlayAnim made current.
	/// </summary>
	public TextureAnim CurrentAnim { get; private set; }

	/// <summary>
	/// The animation of that name, or null.
	/// </summary>
	public TextureAnim GetAnim(string name)
	{
		return System.Array.Find(animations, anim => anim.name == name);
	}

	public void PlayAnim(string name)
	{
		CurrentAnim = GetAnim(name);
	}
}
