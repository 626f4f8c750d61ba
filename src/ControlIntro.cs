using UnityEngine;
using System.Collections;

//ios plugin  
#if UNITY_IOS
#endif

using UnityEngine.UI;


using UnityEngine.SceneManagement;

public class ControlIntro : MonoBehaviour 
{
	public float m_fAutoLoadMain = 0f;

	void Start () 
	{
		
		// 자동 메인 넘길껀지?
		if (m_fAutoLoadMain > 0f) 
		{
			StartCoroutine(AutoLoadMain ());
		}
	}

	public IEnumerator AutoLoadMain()
	{
		yield return new WaitForSeconds (m_fAutoLoadMain);
		
		GoToMain ();
		yield return null;
	}
	
	
	public void OnClickedGoToMain()
	{
		GoToMain ();
	}

	public void GoToMain()
	{
		// 다른 Coroutine 돌지 않게 처리
		StopAllCoroutines ();
		SceneManager.LoadScene ("Main");
	}
}
