/*
 * Checks LocalisationKit against the Resources/LocFile.txt table. In that table each row starts
 * with a language name and holds that language's texts, and texts in the same column translate one
 * another. The tests set up TextMesh or SpriteText labels, call the kit directly or through
 * SetLanguageScript and TranslateOnLoad, then read back the texts and the "Language" preference.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalisationTests : SceneTest
{
	/// <summary>
	/// A TextMesh label whose object is named after its text.
	/// </summary>
	private TextMesh Label(string text)
	{
		var label = new GameObject(text).AddComponent<TextMesh>();
		label.text = text;
		return label;
	}

	[Fact]
	public void TranslateGivesTheSameColumnAndKeepsUnknownTexts()
	{
		Assert.Equal("Play", LocalisationKit.Instance.Translate("French", "English", "Jouer"));
		// A text found in no row, such as a time, comes back unchanged.
		Assert.Equal("12:30", LocalisationKit.Instance.Translate("French", "English", "12:30"));
	}

	[Fact]
	public void ATableWithAnEmptyCellAndARepeatedTextStillLoadsAndTranslates()
	{
		// Swaps the shipped table for one where Spanish has an empty cell under Jouer and Play
		// appears twice in the English row. The shipped table is written back in finally, so later
		// tests read it.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "LocFile.txt");
		string shipped = File.ReadAllText(file);
		File.WriteAllText(file, "French;Jouer;Retour;Lire\r\nEnglish;Play;Back;Play\r\nSpanish;;Volver;Leer\r\n");
		try
		{
			Assert.Equal("Back", LocalisationKit.Instance.Translate("French", "English", "Retour"));
			// The empty Spanish cell leaves Jouer untranslated rather than turning it into an
			// empty string.
			Assert.Equal("Jouer", LocalisationKit.Instance.Translate("French", "Spanish", "Jouer"));
		}
		finally
		{
			File.WriteAllText(file, shipped);
		}
	}

	[Fact]
	public void TranslateAllOnScreenReachesInactiveTextsAndSpriteTexts()
	{
		TextMesh hidden = Label("Retour");
		// The label is deactivated to check that translation still reaches texts on inactive
		// objects.
		hidden.gameObject.SetActive(false);
		SpriteText sprite = new GameObject("Sprite").AddComponent<SpriteText>();
		sprite.Text = "Livre";
		LocalisationKit.Instance.TranslateAllOnScreen("French", "English");
		Assert.Equal("Back", hidden.text);
		Assert.Equal("Book", sprite.Text);
		// Translating English to English is expected to leave Back as it is.
		LocalisationKit.Instance.TranslateAllOnScreen("English", "English");
		Assert.Equal("Back", hidden.text);
	}

	[Fact]
	public void NextAndPrecLanguageMoveThePreferenceAndTheScreen()
	{
		TextMesh label = Label("Home");
		LocalisationKit.Instance.NextLanguage();
		// Next from the label's language gives Spanish, and two Prec steps then give French. So
		// the expected cycle is French, English, Spanish, wrapping at both ends as the next test
		// checks.
		Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
		Assert.Equal("Inicio", label.text);
		LocalisationKit.Instance.PrecLanguage();
		LocalisationKit.Instance.PrecLanguage();
		Assert.Equal("French", PlayerPrefs.GetString("Language"));
		Assert.Equal("Accueil", label.text);
	}

	[Fact]
	public void NextAndPrecLanguageWrapAroundTheTable()
	{
		Assert.Equal("French", LocalisationKit.Instance.GetNextLanguage("Spanish"));
		Assert.Equal("Spanish", LocalisationKit.Instance.GetPrecLanguage("French"));
	}

	[Fact]
	public void SetLanguageSavesItsLanguageOnStartAndTranslatesToASavedOne()
	{
		new GameObject("Language").AddComponent<SetLanguageScript>()._currentLanguage = "Spanish";
		Player.Frame();
		Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
		TextMesh label = Label("Jouer");
		// A second SetLanguageScript set to French does not replace the saved Spanish. Instead,
		// the French label Jouer is expected to become the Spanish Jugar.
		new GameObject("French scene").AddComponent<SetLanguageScript>()._currentLanguage = "French";
		Player.Frame();
		Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
		Assert.Equal("Jugar", label.text);
	}

	[Fact]
	public void TranslateOnLoadTranslatesTheSceneOnceToTheSavedLanguage()
	{
		TextMesh label = Label("Jouer");
		PlayerPrefs.SetString("Language", "English");
		new GameObject("Loader").AddComponent<TranslateOnLoad>()._initialSceneLanguage = "French";
		Player.Frame();
		Assert.Equal("Play", label.text);
		// The text is reset by hand; because the second frame leaves it as Jouer, the scene is
		// shown to be translated only once.
		label.text = "Jouer";
		Player.Frame();
		Assert.Equal("Jouer", label.text);
	}
}
