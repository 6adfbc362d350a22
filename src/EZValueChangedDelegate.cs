/*
 * Callback signature that receives the UI object whose value changed.
 */
using UnityEngine;


public delegate void EZValueChangedDelegate( IUIObject obj );
