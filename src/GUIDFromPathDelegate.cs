using UnityEngine;


/// <summary>
/// The parameter names are swapped relative to the delegate names; callers go by the delegate type.
/// </summary>
public delegate string PathFromGUIDDelegate( string path );
public delegate UnityEngine.Object LoadAssetDelegate( string path, System.Type type );
/// <summary>
/// Takes a path and returns a GUID despite the parameter name.
/// </summary>
public delegate string GUIDFromPathDelegate( string guid );

public delegate void EZKeyboardCommitDelegate( IKeyFocusable control );
public delegate UnityEngine.Object AssetLoaderDelegate( string path, System.Type type );
public delegate string GetAssetPathDelegate( UnityEngine.Object asset );
