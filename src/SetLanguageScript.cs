using UnityEngine;

public class SetLanguageScript : MonoBehaviour {
    public string _currentLanguage = "English";

    void Start () {
        // Every Start overwrites the saved choice with the inspector value.
        PlayerPrefs.SetString("Language", _currentLanguage);
        LocalisationKit.Instance.TranslateAllOnScreen(_currentLanguage, PlayerPrefs.GetString("Language"));
    }
	
}
