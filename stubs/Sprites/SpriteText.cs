// Stand-in for the sprite and GUI toolkit's SpriteText: a text shown by the toolkit's own font
// renderer, here only its string.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text { get; set; } = "";
}
