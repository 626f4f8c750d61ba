/*
 * Toggles the five top-menu objects. AllHide deactivates each one that is active, and each Show
 * method activates exactly one object without touching the others, so AllHide followed by Show
 * calls gives any chosen set. Every method reads activeSelf first and calls SetActive only when
 * the state would change.
 */
using UnityEngine;

// -------------------------------------------------------------------------------
////* Script : TopMenuUI
//*
//* Function : Top 메뉴의 버튼 Show/Hide 제어 스크립트
// -------------------------------------------------------------------------------
public class TopMenuUI : MonoBehaviour
{
    public GameObject OBJ_ZenlelioLogo;											// Zenlelio Logo 오브젝트
    public GameObject OBJ_BlackCloseButton;                                     // Black Close 버튼
    public GameObject OBJ_WhiteCloseButton;                                     // White Close 버튼
    public GameObject OBJ_BurgerButton;                                         // Burger 버튼
    public GameObject OBJ_BackButton;                                           // Back 버튼

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// activeSelf is the object's own flag, so an object under an inactive parent but with its own
    /// flag set is still switched off here.
    /// </summary>
    public void AllHide()
    {
        if (OBJ_ZenlelioLogo.activeSelf == true)
        {
            OBJ_ZenlelioLogo.SetActive(false);
        }

        if (OBJ_BlackCloseButton.activeSelf == true)
        {
            OBJ_BlackCloseButton.SetActive(false);
        }

        if (OBJ_WhiteCloseButton.activeSelf == true)
        {
            OBJ_WhiteCloseButton.SetActive(false);
        }

        if (OBJ_BurgerButton.activeSelf == true)
        {
            OBJ_BurgerButton.SetActive(false);
        }

        if (OBJ_BackButton.activeSelf == true)
        {
            OBJ_BackButton.SetActive(false);
        }
    }

    /// <summary>
    /// Showing the logo leaves the close, burger and back buttons as they are. Call AllHide first
    /// for the logo to appear alone.
    /// </summary>
    public void ShowZenlelioLogo()
    {
        if (OBJ_ZenlelioLogo.activeSelf == false)
        {
            OBJ_ZenlelioLogo.SetActive(true);
        }
    }

    /// <summary>
    /// Both close buttons can be active at once if both Show methods are called; nothing here
    /// switches one off in favor of the other.
    /// </summary>
    public void ShowBlackCloseButton()
    {
        if (OBJ_BlackCloseButton.activeSelf == false)
        {
            OBJ_BlackCloseButton.SetActive(true);
        }
    }

    public void ShowWhiteCloseButton()
    {
        if (OBJ_WhiteCloseButton.activeSelf == false)
        {
            OBJ_WhiteCloseButton.SetActive(true);
        }
    }

    public void ShowBurgerButton()
    {
        if (OBJ_BurgerButton.activeSelf == false)
        {
            OBJ_BurgerButton.SetActive(true);
        }
    }

    /// <summary>
    /// Like the other Show methods, calling this on an already visible back button does nothing.
    /// </summary>
    public void ShowBackButton()
    {
        if (OBJ_BackButton.activeSelf == false)
        {
            OBJ_BackButton.SetActive(true);
        }
    }
}
