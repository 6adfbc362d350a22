/*
 * Loads a semicolon-separated table from a Resources text asset, one row per language, and
 * translates displayed text between those languages through the French row. Initialize builds two
 * maps for each language: one from each French cell to that language's cell, and its inverse.
 * Translate chains the two maps, and TranslateAllOnScreen applies Translate to every TextMesh and
 * SpriteText. NextLanguage and PrecLanguage step through languages with matching entry counts and
 * keep the current choice in PlayerPrefs under "Language". A single lazily created instance holds
 * both maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalisationKit
{
    /// <summary>
    /// For each language, maps a French cell's text to that language's cell text; the French row
    /// maps to itself.
    /// </summary>
    private Dictionary<String, Dictionary<String, String>> _languages;
    /// <summary>
    /// For each language, maps its cell text back to the French cell of the same column.
    /// </summary>
    private Dictionary<String, Dictionary<String, String>> _languagesInverted;

    private LocalisationKit()
    {
        Initialize();
    }

    private static LocalisationKit _instance;

    private static String _pathFile = "LocFile";


    /// <summary>
    /// Created on first read, which runs Initialize; the setter can replace the instance or clear
    /// it, and after clearing the next read reloads the file.
    /// </summary>
    public static LocalisationKit Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalisationKit();
            }
            return _instance;

        }
        set
        {
            _instance = value;
        }
    }

    private void Initialize()
    {
        var gameFile = (TextAsset)Resources.Load(_pathFile, typeof(TextAsset));
        if (gameFile == null){ Debug.LogWarning("Can't find localisation file !"); return; }
        var lines = gameFile.text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        _languages = new Dictionary<string, Dictionary<string, string>>();
        _languagesInverted = new Dictionary<string, Dictionary<string, string>>();
        // Head is the language name; Tail keeps every field, so column 0 repeats the name and the
        // loop below starts at 1.
        var SeparateLanguage = from word in lines select new { Head = word.Split(";".ToCharArray()).First(), Tail = word.Split(";".ToCharArray()) };
        // A row headed French is required; First throws when there is none.
        var french = SeparateLanguage.First(s => s.Head.Equals("French"));
        foreach (var currentLanguage in SeparateLanguage)
        {
            // Add throws if two rows share a language name.
            _languages.Add(currentLanguage.Head, new Dictionary<String, String>());
            _languagesInverted.Add(currentLanguage.Head, new Dictionary<String, String>());
            // Reads only the columns present in both this row and the French row: if French has 5
            // fields and German 3, only columns 1 and 2 are read.
            for (var i = 1; i < french.Tail.Count() && i < currentLanguage.Tail.Count(); i++)
            {
                if (currentLanguage.Tail.ElementAt(i).Equals(String.Empty))
                {
                    continue;
                }
                // A text repeated within one row is logged with its column; its later column then
                // wins.
                if (_languagesInverted[currentLanguage.Head].ContainsKey(currentLanguage.Tail.ElementAt(i)))
                {
                    Debug.Log(currentLanguage.Head + "   " + i + "   -   " + currentLanguage.Tail.ElementAt(i));
                }
                _languagesInverted[currentLanguage.Head][currentLanguage.Tail.ElementAt(i)] = french.Tail.ElementAt(i);
                _languages[currentLanguage.Head][french.Tail.ElementAt(i)] = currentLanguage.Tail.ElementAt(i);
            }
        }
    }

    /// <summary>
    /// Example: with rows English;Hello, French;Bonjour and German;Hallo,
    /// Translate("English","German","Hello") finds Bonjour in the English inverse map, then Hallo
    /// in the German map. Text unknown in firstLanguage is returned as is, and secondLanguage must
    /// be a loaded language.
    /// </summary>
    public String Translate(String firstLanguage, String secondLanguage, String text)
    {
        String translatedText = text;
        if (_languagesInverted.ContainsKey(firstLanguage) && _languagesInverted[firstLanguage].ContainsKey(text))
        {
            translatedText = _languagesInverted[firstLanguage][text];
        }
        else
        {
            return translatedText;
        }
        // A text whose cell is empty in the target language also comes back unchanged.
        if (!_languages[secondLanguage].ContainsKey(translatedText))
        {
            return text;
        }
        return _languages[secondLanguage][translatedText];
    }

    public void TranslateAllOnScreen(String oldLanguage, String newLanguage)
    {
        // Skips the update when the two languages have different entry counts, the same count rule
        // used when stepping between languages.
        if (oldLanguage.Equals(newLanguage) || (_languages[oldLanguage].Count != _languages[newLanguage].Count)) return;
        // FindObjectsOfTypeAll also returns inactive objects.
        var textMeshes = Resources.FindObjectsOfTypeAll(typeof(TextMesh)).Cast<TextMesh>();

        foreach (var current in textMeshes)                    // UnityEngine.TextMesh traduction
        {
            current.text = this.Translate(oldLanguage, newLanguage, current.text);
        }
        var spriteTexts = Resources.FindObjectsOfTypeAll(typeof(SpriteText)).Cast<SpriteText>();

        foreach (var current in spriteTexts)                   // SpriteText traduction
        {
            current.Text = this.Translate(oldLanguage, newLanguage, current.Text);
        }
    }

    /// <summary>
    /// Collects components of type T on seed first, then on all its descendants, depth first.
    /// </summary>
    private List<T> GetAllThingsIn<T>(Transform seed) where T : Component
    {
        List<T> ret = new List<T>();
        var childComponents = seed.GetComponents<T>();
        foreach (var current in childComponents)
        {
            ret.Add(current);
        }
        foreach (Transform child in seed)
        {
            var list = GetAllThingsIn<T>(child);
            foreach(var current in list)
            {
                ret.Add(current);
            }
        }
        return ret;
    }

    public void NextLanguage()
    {
        // Defaults to English when nothing is saved; the scene is translated before the new choice
        // is stored, because the stored value names the source language.
        String newLanguage = GetNextLanguage(PlayerPrefs.GetString("Language","English"));
        TranslateAllOnScreen(PlayerPrefs.GetString("Language", "English"), newLanguage);
        PlayerPrefs.SetString("Language", newLanguage);
    }

    public void PrecLanguage()
    {
        String newLanguage = GetPrecLanguage(PlayerPrefs.GetString("Language", "English"));
        TranslateAllOnScreen(PlayerPrefs.GetString("Language", "English"), GetPrecLanguage(PlayerPrefs.GetString("Language", "English")));
        PlayerPrefs.SetString("Language", newLanguage);
    }

    public String GetPrecLanguage(String language)
    {
        int pos = FindLanguagePosition(language);
        // Uses the same rotation as GetNextLanguage but reversed, so it picks the nearest earlier
        // language with an equal entry count: for [French, English, German] at English, [German,
        // French] reversed gives French.
        var l1 = _languages.Skip(pos + 1);
        var l2 = _languages.Take(pos);
        var reversed = l1.Concat(l2).Reverse();
        var lang = reversed.First(lang2 => lang2.Value.Count == _languages[language].Count);
        return lang.Key;
    }

    public String GetNextLanguage(String language)
    {
        // Lists the languages after this one, then those before it, in dictionary enumeration
        // order, and picks the first with an equal entry count; First throws when none matches.
        int pos = FindLanguagePosition(language);
        var l1 = _languages.Skip(pos + 1);
        var l2 = _languages.Take(pos);
        var concated = l1.Concat(l2);
        var lang = concated.First(lang2 => lang2.Value.Count == _languages[language].Count);
        return lang.Key;
    }

    /// <summary>
    /// Linear search in dictionary enumeration order; returns -1 when the name is absent.
    /// </summary>
    private int FindLanguagePosition(String language)
    {
        int position = 0;
        for (position = 0; position < _languages.Count; position ++)
        {
            if(language.Equals(_languages.ElementAt(position).Key))
            {
                break;
            }
        }
        if(position == _languages.Count)
        {
            return -1;
        }
        return position;
    }


}
