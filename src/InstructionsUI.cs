using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Swipeable instruction pages. Pages sit side by side, one page width apart, and are moved by
/// offsets. Dots mark the current page.
/// </summary>
public class InstructionsUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, ISceneCommon
{
	// Scene objects
	public RectTransform[] RT_Pages = null;

	// Page Dot
	public Image[] IMG_PageDot = null;
	public Sprite SPRITE_SelectedDot = null;
	public Sprite SPRITE_UnselectedDot = null;

	public int m_nCurrentPage = 0;

	protected float m_fPageWidth = 0.0F;
	
	protected Vector2 m_vt2BeginDragPosition = Vector2.zero;
	
	protected bool m_bPageChanging = false;
	protected int m_nChangePage = 0;
	protected float m_fChangeStartDelta = 0.0F;
	protected float m_fChangeEndDelta = 0.0F;
	/// <summary>
	/// Converts screen-pixel drag distance into the pages' layout units.
	/// </summary>
	protected float m_fScaleFactor = 1.0F;
	public float m_fChangeSpeed = 0.3F;
	public float m_fChangeInterval = 0.03F;
	
	#region Monobehaviors

	void Start()
	{
		// Default page
		SetPage(0);
	}

	#endregion

	#region ISceneCommon implementation

	/// <summary>
	/// When scene started
	/// </summary>
	public void BeginScene()
	{
		Debug.Log("Instructions UI : Begin");

		// Remove connected device
		Singleton_Settings.getInstance._controlDevice.StopConnect();

		// Default page
		SetPage(0);
	}
	
	/// <summary>
	/// When scene paused by popup
	/// </summary>
	public void PauseScene()
	{
		Debug.Log("Instructions UI : Pause");
	}
	
	/// <summary>
	/// When scene resumed from popup
	/// </summary>
	public void ResumeScene()
	{
		Debug.Log("Instructions UI : Resume");
	}
	
	/// <summary>
	/// When scene is finished
	/// </summary>
	public void EndScene()
	{
		Debug.Log("Instructions UI : End");

		// Page changing stop
		m_bPageChanging = false;
		StopAllCoroutines();
	}

	/// <summary>
	/// Set scene value
	/// </summary>
	/// <param name="value">Scene value</param>
	/// <returns>Notification value</returns>
	public int SetValue(string value)
	{
		Debug.Log("Instructions UI : Set Value - " + value);
		return 0;
	}

	#endregion

	#region Page Control

	/// <summary>
	/// Set page by number
	/// </summary>
	/// <param name="nPage">Page number</param>
	/// <returns>Page change possible</returns>
	public bool SetPage(int nPage)
	{
		if(nPage < 0 || nPage >= RT_Pages.Length)
		{
			Debug.LogError("[Instructions] Invalid page number. (" + nPage + ")");
			return false;
		}

		foreach(RectTransform rt in RT_Pages)
		{
			// Intial page hidden
			rt.offsetMin = new Vector2(0.0F, 0.0F);
			rt.offsetMax = new Vector2(0.0F, 0.0F);
		}

		// Page width
		m_fPageWidth = RT_Pages[0].rect.width;

		// Border of screen and screen resolution coefficient
		m_fScaleFactor = m_fPageWidth / Screen.width;

		for(int i = 0; i < RT_Pages.Length; i++)
		{
			// Page i sits (i - nPage) widths from the centre. Earlier pages are to the left
			// (negative), and the current page is at 0.
			float fMoveX = (i - nPage) * m_fPageWidth;
			RT_Pages[i].offsetMin = new Vector2(fMoveX, 0.0F);
			RT_Pages[i].offsetMax = new Vector2(fMoveX, 0.0F);
		}

		// Set page dot
		SetPageDot(nPage);

		// Save current page
		m_nCurrentPage = nPage;

		return true;
	}

	/// <summary>
	/// Set dot by number
	/// </summary>
	/// <param name="nPage">Page number</param>
	/// <returns>Page dot change possible</returns>
	public bool SetPageDot(int nPage)
	{
		if(nPage < 0 || nPage >= IMG_PageDot.Length)
		{
			Debug.LogError("[Instructions] Invalid page number. (" + nPage + ")");
			return false;
		}
		
		for(int i = 0; i < IMG_PageDot.Length; i++)
		{
			IMG_PageDot[i].sprite = (i == nPage) ? SPRITE_SelectedDot : SPRITE_UnselectedDot;
		}

		return true;
	}

	#endregion

	#region Events

	/// <summary>
	/// Event when drag is started
	/// </summary>
	/// <param name="data">Drag data</param>
	public virtual void OnBeginDrag(PointerEventData data)
	{
		// If it is changing the page, no more drag possible
		if(m_bPageChanging)
		{
			// Clearing pointerDrag cancels this drag, so no swipe can start while the page-change
			// animation is still running.
			data.pointerDrag = null;
			return;
		}

		// Save begin drag position
		m_vt2BeginDragPosition = data.position;
	}
	
	/// <summary>
	/// Drag
	/// </summary>
	/// <param name="data">Drag data</param>
	public virtual void OnDrag(PointerEventData data)
	{
		if (data.dragging)
		{
			// Get moving margin
			Vector2 vt2DragDelta = data.position - m_vt2BeginDragPosition;
			float fMoveX = vt2DragDelta.x * m_fScaleFactor;
			PageDragging(fMoveX);
		}
	}
	
	/// <summary>
	/// Event when drag is ended
	/// </summary>
	/// <param name="data">Drag data</param>
	public virtual void OnEndDrag(PointerEventData data) 
	{
		// Get moving margin
		Vector2 vt2DragDelta = data.position - m_vt2BeginDragPosition;
		float fMoveX = vt2DragDelta.x * m_fScaleFactor;
		PageChange(fMoveX);
	}

	#endregion

	#region Page Move

	protected void PageDragging(float fMoveX)
	{	
		for(int i = 0; i < RT_Pages.Length; i++)
		{
			float fPos = (i - m_nCurrentPage) * m_fPageWidth;
			fPos += fMoveX;
			RT_Pages[i].offsetMin = new Vector2(fPos, 0.0F);
			RT_Pages[i].offsetMax = new Vector2(fPos, 0.0F);
		}
	}

	public void PageChange(float fDragDelta) 
	{
		m_nChangePage = m_nCurrentPage;
		int nMaxPage = RT_Pages.Length - 1;

		bool bMove = false;
		bool bLastMove = true;
		// A rightward drag (positive) goes to the previous page, and a leftward drag goes to the
		// next one.
		if(fDragDelta > 0.0F)
		{
			bLastMove = false;
		}
		else
		{
			bLastMove = true;
		}

		// 드래그가 이미지 width의 10% 이상이면 이동 가능
		if(Mathf.Abs(fDragDelta) > m_fPageWidth * 0.1F)
		{
			// Last move
			if(bLastMove)
			{
				if(m_nCurrentPage < nMaxPage)
				{
					bMove = true;
					m_nChangePage = m_nCurrentPage + 1;
				}
			}
			else
			{
				if(m_nCurrentPage > 0)
				{
					bMove = true;
					m_nChangePage = m_nCurrentPage - 1;
				}
			}
		}

		// Calculation of change page amount
		if(!bMove)
		{
			// No move
			m_fChangeStartDelta = fDragDelta;
			m_fChangeEndDelta = 0.0F;
		}
		else
		{
			// Next move
			m_fChangeStartDelta = fDragDelta;

			if(bLastMove)
			{
				m_fChangeEndDelta = -m_fPageWidth;
			}
			else
			{
				m_fChangeEndDelta = m_fPageWidth;
			}
		}
		
		m_bPageChanging = true;
		// Started by name. EndScene's StopAllCoroutines also stops it.
		StartCoroutine("UpdatePageChange");
	}

	public IEnumerator UpdatePageChange()
	{
		float fPreviousTime = Time.time;
		// Total distance to travel. For example, a drag of -300 heading to -1080 gives 780.
		float fDelta = Mathf.Abs(m_fChangeStartDelta - m_fChangeEndDelta);
		float fMoveTotal = 0.0F;
		float fSign = 1.0F;

		if(m_fChangeStartDelta < m_fChangeEndDelta)
		{
			fSign = 1.0F;
		}
		else
		{
			fSign = -1.0F;
		}
		
		do
		{
			// Time 비율에 따른 이동 Pixel
			float fCurrentTime = Time.time;
			float fElapsedTime = fCurrentTime - fPreviousTime;
			fPreviousTime = fCurrentTime;
			// Speed uses a fixed 1080 rather than the page width. With m_fChangeSpeed 0.3, pages
			// move 3600 units per second.
			float fMovePixel = (fElapsedTime * 1080) / m_fChangeSpeed;
			fMoveTotal += fMovePixel;

			// fDelta : 양수의 값
			if(fMoveTotal > fDelta)
			{
				// Change
				SetPage(m_nChangePage);
				m_bPageChanging = false;
			}
			else
			{
				// 이동 pixel
				for(int i = 0; i < RT_Pages.Length; i++)
				{
					float fPos = (i - m_nCurrentPage) * m_fPageWidth;
					// The offset is still relative to the old m_nCurrentPage, which is updated
					// only by SetPage at the end.
					fPos += m_fChangeStartDelta + (fMoveTotal * fSign);
					RT_Pages[i].offsetMin = new Vector2(fPos, 0.0F);
					RT_Pages[i].offsetMax = new Vector2(fPos, 0.0F);
				}

				// Wait Interval
				yield return new WaitForSeconds(m_fChangeInterval);
			}
		}while(m_bPageChanging);
	}
	#endregion
}
