using UnityEngine;

// -------------------------------------------------------------------------------
////* Script : ShowVersion
//*
//* Function : 어플 버전을 표시해주는 역할
// -------------------------------------------------------------------------------
public class ShowVersion : MonoBehaviour
{
    public UnityEngine.UI.Text TXT_Version;											// 텍스트 컴포넌트
    // Use this for initialization
    void Start()
    {
        // Read once at start, so later changes to _version are not shown.
        TXT_Version.text = Singleton_Settings.getInstance._version;
    }
}
