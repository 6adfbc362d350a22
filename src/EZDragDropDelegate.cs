/*
 * Callback signature for drag-and-drop notifications, and the drag phases it reports.
 */
using UnityEngine;

public delegate void EZDragDropDelegate( EZDragDropParams parms );

public enum EZDragDropEvent
{
    Begin,
    Update,
    DragEnter,
    DragExit,
    Cancelled,
    CancelDone,
    Dropped
}
