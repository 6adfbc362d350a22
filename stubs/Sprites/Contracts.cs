// Stand-in for the sprite and GUI toolkit's types that the project's interface and delegate files
// only name.

public class CSpriteFrame
{
}

public interface IUIObject
{
}

public interface IEZDragDrop
{
}

public interface IKeyFocusable
{
}

public struct POINTER_INFO
{
}

public struct EZDragDropParams
{
}
