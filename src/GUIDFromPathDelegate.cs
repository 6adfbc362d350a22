/*
 * Delegate signatures for asset handling: converting between GUIDs and paths, loading an asset by
 * path and type, finding an asset's path, and reporting a keyboard commit.
 */
using UnityEngine;


public delegate string PathFromGUIDDelegate( string guid );
public delegate UnityEngine.Object LoadAssetDelegate( string path, System.Type type );
public delegate string GUIDFromPathDelegate( string path );

public delegate void EZKeyboardCommitDelegate( IKeyFocusable control );
public delegate UnityEngine.Object AssetLoaderDelegate( string path, System.Type type );
public delegate string GetAssetPathDelegate( UnityEngine.Object asset );
