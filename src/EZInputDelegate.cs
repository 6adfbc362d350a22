/*
 * Pointer callback; the info is passed by ref so handlers can modify it.
 */
using UnityEngine;


public delegate void EZInputDelegate( ref POINTER_INFO ptr );
