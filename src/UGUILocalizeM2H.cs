/*
 * Fills a UI Text from Language.Get on each enable, on Start, and whenever ChangedLanguage is
 * called, so the text follows language switches.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[AddComponentMenu("UI/LocalizeM2H")]
public class UGUILocalizeM2H: MonoBehaviour
{
    public string key;
    private string sheet = "Localisation";

    void OnEnable()
    {
        Localize();
    }

    void Start()
    {
        Localize();
    }

    public void ChangedLanguage(LanguageCode code)
    {
        Localize();
    }
	

    public void Localize()
    {
        Text text = GetComponent<Text>();
        Image image = GetComponent<Image>();

        // A null or empty key gives an empty string; otherwise the lookup uses the "Localisation"
        // sheet and falls back to the overload without a sheet only when sheet is empty.
        string translation = string.IsNullOrEmpty(key) ? string.Empty : !string.IsNullOrEmpty(sheet) ? Language.Get(key, sheet) : Language.Get(key);

        if (text != null)
        {
            text.text = translation;
        }
        else if (image != null)
        {
            image.name = translation;
        }
    }
}
