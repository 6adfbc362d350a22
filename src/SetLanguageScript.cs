using UnityEngine;

public class SetLanguageScript : MonoBehaviour {
    public string _currentLanguage = "English";

    void Start () {
        // A saved choice is kept; with none, the inspector value is saved. The scene, written in
        // the inspector language, is then translated to the saved one.
        PlayerPrefs.SetString("Language", PlayerPrefs.GetString("Language", _currentLanguage));
        LocalisationKit.Instance.TranslateAllOnScreen(_currentLanguage, PlayerPrefs.GetString("Language"));
    }
	
}
