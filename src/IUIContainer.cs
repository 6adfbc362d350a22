using UnityEngine;


/// <summary>
/// This interface applies to EZ UI Elements that are capable of managing child Unity Game Objects
/// </summary>
public interface IUIContainer : IEZDragDrop, IUIObject
{
    /// <summary>
    /// Children are managed objects, and subjects are a separate list with their own add and remove
    /// calls.
    /// </summary>
    void AddChild( GameObject go );
    void RemoveChild( GameObject go );
    void AddSubject( GameObject go );
    void RemoveSubject( GameObject go );
}
