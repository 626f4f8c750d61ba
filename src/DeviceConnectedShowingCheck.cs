using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Connected popup: slides a cover panel off to the right to reveal the content, and shows the
/// calibration percentage.
/// </summary>
public class DeviceConnectedShowingCheck : MonoBehaviour, IPopupCommon
{
	public RectTransform RT_HidePanel = null;
	public Text TXT_Initializing = null;
	public float m_fShowInterval = 0.03f;
	public float m_fShowSpeed = 1.2f;
	protected bool m_bRunning = false;

	/// <summary>
	/// When popup started
	/// </summary>
	public void BeginPopup()
	{
		Debug.Log("Device Connected Showing : Begin");

		// Initializing...(0%)
		TXT_Initializing.text = "Initializing...";

		// Start animation
		StartAnimation();
	}

	/// <summary>
	/// When popup ended
	/// </summary>
	public void EndPopup()
	{
		Debug.Log("Device Connected Showing : End");
		
		// Stop animation
		StopAnimation();
	}

	/// <summary>
	/// Set popup value
	/// </summary>
	/// <param name="value">Calibration percent</param>
	/// <returns>Notification calibration guage(0~100%)</returns>
	public int SetValue(string value)
	{
		// int.Parse throws on non-numeric text, so the caller must pass an integer string.
		int nPercent = int.Parse(value);
		Debug.Log("Device Connected Showing : SetValue - " + nPercent);

		// Show initializing percent
		TXT_Initializing.text = "Initializing... " + value + "%";

		// The value range used is 0 to 100
		return nPercent;
	}

	#region Popup Animation

	public void StartAnimation()
	{
		m_bRunning = true;
		
		// Intial Hide panel anchor
		RT_HidePanel.offsetMin = new Vector2(0.0F, 0.0F);
		RT_HidePanel.offsetMax = new Vector2(0.0F, 0.0F);

		// Coroutine start
		StartCoroutine(UpdateShowing());
	}
	
	public void StopAnimation()
	{
		m_bRunning = false;
		// Stops UpdateShowing even mid-reveal, so a reopened popup starts again from a fully
		// covered panel.
		StopAllCoroutines();
	}
	
	public IEnumerator UpdateShowing()
	{
		float fWidth = RT_HidePanel.rect.width;
		float fPreviousTime = Time.time;
		
		do
		{
			// Time 비율에 따른 이동 Pixel
			float fCurrentTime = Time.time;
			float fElapsedTime = fCurrentTime - fPreviousTime;
			// Elapsed time is measured from the start of the reveal, so the full reveal takes
			// m_fShowSpeed seconds. With width 600 and speed 1.2, fLeft is 300 after 0.6 s.
			float fLeft = (fWidth * fElapsedTime) / m_fShowSpeed;
			RT_HidePanel.offsetMin = new Vector2(fLeft, 0.0F);
			
			if(fLeft < fWidth)
			{
				// Wait Interval
				yield return new WaitForSeconds(m_fShowInterval);
			}
			else
			{
				// Show animation is finish
				m_bRunning = false;
			}
		}while(m_bRunning);
	}
	#endregion
}
