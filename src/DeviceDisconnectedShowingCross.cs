using UnityEngine;
using System.Collections;

/// <summary>
/// Disconnected popup: reveals two panels one after the other. RT_HidePanels needs at least two
/// entries.
/// </summary>
public class DeviceDisconnectedShowingCross : MonoBehaviour, IPopupCommon
{
	public RectTransform[] RT_HidePanels = null;
	public float m_fShowInterval = 0.03f;
	public float m_fShowSpeed = 0.5f;
	protected bool m_bRunning1 = false;
	protected bool m_bRunning2 = false;

	/// <summary>
	/// When popup started
	/// </summary>
	public void BeginPopup()
	{
		Debug.Log("Device Disconnected Showing : Begin");
		
		// Start animation
		StartAnimation();
	}
	
	/// <summary>
	/// When popup ended
	/// </summary>
	public void EndPopup()
	{
		Debug.Log("Device Disconnected Showing : End");
		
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
		Debug.Log("Device Disconnected Showing : SetValue - " + value);
		
		return 0;
	}

	#region Popup Animation
	
	public void StartAnimation()
	{
		m_bRunning1 = true;
		m_bRunning2 = false;

		// Intial Hide panel anchor - Cross shape
		foreach(RectTransform rt in RT_HidePanels)
		{
			rt.offsetMin = new Vector2(0.0F, 0.0F);
			rt.offsetMax = new Vector2(0.0F, 0.0F);
		}
		
		// Coroutine start
		StartCoroutine(UpdateShowing1());
	}
	
	public void StopAnimation()
	{
		m_bRunning1 = false;
		m_bRunning2 = false;
		StopAllCoroutines();
	}
	
	public IEnumerator UpdateShowing1()
	{
		float fWidth = RT_HidePanels[0].rect.width;
		float fPreviousTime = Time.time;
		
		do
		{
			// Time 비율에 따른 이동 Pixel
			float fCurrentTime = Time.time;
			float fElapsedTime = fCurrentTime - fPreviousTime;
			// Panel 0 shrinks from the right. With speed 0.5, each panel takes 0.5 s, about 1 s in
			// all.
			float fRight = (fWidth * fElapsedTime) / m_fShowSpeed;
			RT_HidePanels[0].offsetMax = new Vector2(-fRight, 0.0F);
			
			if(fRight < fWidth)
			{
				// Wait Interval
				yield return new WaitForSeconds(m_fShowInterval);
			}
			else
			{
				// Show animation is finish
				m_bRunning1 = false;
				m_bRunning2 = true;
				// Starts the second panel. This loop then exits because m_bRunning1 is now false.
				StartCoroutine(UpdateShowing2());
			}
		}while(m_bRunning1);
	}
	
	public IEnumerator UpdateShowing2()
	{
		float fWidth = RT_HidePanels[1].rect.width;
		float fPreviousTime = Time.time;
		
		do
		{
			// Time 비율에 따른 이동 Pixel
			float fCurrentTime = Time.time;
			float fElapsedTime = fCurrentTime - fPreviousTime;
			// Panel 1 shrinks from the left, opposite to panel 0.
			float fLeft = (fWidth * fElapsedTime) / m_fShowSpeed;
			RT_HidePanels[1].offsetMin = new Vector2(fLeft, 0.0F);
			
			if(fLeft < fWidth)
			{
				// Wait Interval
				yield return new WaitForSeconds(m_fShowInterval);
			}
			else
			{
				// Show animation is finish
				m_bRunning2 = false;
			}
		}while(m_bRunning2);
	}
	
	#endregion
}
