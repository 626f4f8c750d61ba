using UnityEngine;

/// <summary>
/// Language popup: each language button hands its code to OnClickedLanguage. The top Back button
/// returns to the setting menu through ControlMain.
/// </summary>
public class ChooseLanguageUI : MonoBehaviour, IPopupCommon
{
	#region IPopupCommon implementation

	/// <summary>
	/// When popup started
	/// </summary>
	public void BeginPopup()
	{
		Debug.Log("Choose Language : Begin");
	}

	/// <summary>
	/// When popup ended
	/// </summary>
	public void EndPopup()
	{
		Debug.Log("Choose Language : End");
	}

	/// <summary>
	/// Set popup value
	/// </summary>
	/// <param name="value">Popup value</param>
	/// <returns>Notification value</returns>
	public int SetValue(string value)
	{
		Debug.Log("Choose Language : Set Value - " + value);
		return 0;
	}

	#endregion

	#region Button Events

	/// <summary>
	/// Switches the language, stores it for the next start (Singleton_Settings reads it) and
	/// re-localises the texts on screen.
	/// </summary>
	/// <param name="strCode">Language code, a LanguageCode name such as "EN"</param>
	public void OnClickedLanguage(string strCode)
	{
		LanguageCode code = (LanguageCode) System.Enum.Parse(typeof(LanguageCode), strCode);
		Debug.Log("Choose Language : " + code);

		Language.SwitchLanguage(code);
		PlayerPrefs.SetString("LANGUAGECODE", code.ToString());

		foreach (UGUILocalizeM2H localize in FindObjectsOfType<UGUILocalizeM2H>())
		{
			localize.ChangedLanguage(code);
		}
	}

	#endregion
}
