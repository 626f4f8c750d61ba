/*
 * Settings menu popup. The lifecycle methods and SetValue only log, and SetValue always returns 0.
 * One button opens the language choice popup through the settings singleton's main control, and
 * another opens a fixed web page.
 */
using UnityEngine;

public class SettingMenuUI : MonoBehaviour, IPopupCommon
{
    void Start()
    {

    }

    public void BeginPopup()
    {
        Debug.Log("Setting Menu : Begin");
    }

    public void EndPopup()
    {
        Debug.Log("Setting Menu : End");
    }

    public int SetValue(string value)
    {
        Debug.Log("Setting Menu : Set Value - " + value);

        return 0;
    }

    public void OnClickedChooseLanguage()
    {
        Singleton_Settings.getInstance._controlMain.ShowPopup(ControlMain._emPopupList._ChooseLanguage);
    }

    public void OnClickedZenlelioUVProtect()
    {
        Application.OpenURL("http://www.lensmaker.example/pro/uvprotect");
    }
}
