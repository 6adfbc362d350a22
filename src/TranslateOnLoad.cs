using UnityEngine;

public class TranslateOnLoad : MonoBehaviour {
	
	// If true, then object has been localized already
	private bool _translated = false;
	
	// Initial language of scene - useful for debugging
	public string _initialSceneLanguage = "English";
	
	private void Start()
	{
		this._translated = false;
	}
	
	/// <summary>
	/// Translation runs in the first LateUpdate, not in Start, so it happens after every object's
	/// Start has run; the flag limits it to one pass per enable cycle.
	/// </summary>
	private void LateUpdate()
	{
		if (!_translated)
		{
			_translated = true;
			// The saved "Language" preference falls back to the scene language, which makes the
			// call translate from the scene language to itself when nothing is saved.
			LocalisationKit.Instance.TranslateAllOnScreen(_initialSceneLanguage, PlayerPrefs.GetString("Language", _initialSceneLanguage));
			Debug.Log(_initialSceneLanguage + "     " + PlayerPrefs.GetString("Language"));
		}
	}
}
