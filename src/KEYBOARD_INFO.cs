/*
 * Options for opening the touch screen keyboard, plus an integer insert value.
 */
using UnityEngine;


public struct KEYBOARD_INFO
{
    public TouchScreenKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    public int insert;
}
