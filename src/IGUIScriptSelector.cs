using UnityEngine;


/// <summary>
/// Draws a Script and method as two popups on the stage.
/// </summary>
public interface IGUIScriptSelector
{
    /// <summary>
    /// Draws 2 popups: 1 for a script and 1 for a method within the script. Draws "- None -" if hideFlags is set to DontSave.
    /// Returns non-null if the script changed.
    /// </summary>
    MonoBehaviour DrawScriptSelection( MonoBehaviour script, ref string method );
}
