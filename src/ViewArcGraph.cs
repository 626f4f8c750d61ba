/*
 * Shows a percentage as arc graphs. Slot 0 holds the current value and higher slots hold earlier
 * values shifted by PushValue. SetValue clamps the value to 0–100 and converts it to arc degrees,
 * rotation and a grade color. It also writes the rounded percent to one shared text. ResetGraph
 * hides slots, and m_bGraphFull tracks whether every slot below the last has data. Graphs with at
 * most two arcs count as always full.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewArcGraph : MonoBehaviour 
{
	/// <summary>
	/// Slot 0 is the live value. PushValue copies slot i into i+1.
	/// </summary>
	public Shaper2D[] m_s2dArcGraph;
	public Text	m_txtViewValue;

	/// <summary>
	/// Grade thresholds, indexed alongside m_gradeColors. m_gradeColors needs at least as many
	/// entries.
	/// </summary>
	public float[] m_fGradeSteps; 
	public Color[] m_gradeColors; 

	protected const float _MIN_VALUE = 0f;
	protected const float _MAX_VALUE = 100f;

	protected bool m_bGraphFull = false;

	void Start () 
	{
		// default 값
		SetValue (0f);

		if (maxIndex <= 1) 
		{
			m_bGraphFull = true;
		}
	}

	public int maxIndex
	{
		// Index of the last slot. With two arcs it is 1, which counts as "full" and disables
		// pushing.
		get { return m_s2dArcGraph.Length-1; }
	}

	public bool pushFull
	{
		get { return m_bGraphFull; }
	}

	public bool SetValue(float fPercentValue)
	{
		return SetValue (0, fPercentValue);
	}

	public bool SetValue(int nIndex, float fPercentValue)
	{
		if (nIndex >= m_s2dArcGraph.Length)
		{
			Debug.LogError("[ViewArcGraph::SetValue] Out of Range!");
			return false;
		}

		if (!m_s2dArcGraph [nIndex].gameObject.activeInHierarchy) 
		{
			m_s2dArcGraph [nIndex].gameObject.SetActive (true);
		}

		// 값범위 설정
		float fInterValue = CheckMinMax (fPercentValue, _MIN_VALUE, _MAX_VALUE);

		// Maps 0–100 percent onto 0–360 degrees. Example: 50 gives 180.
		float fSetValue = fInterValue * 3.6f;

		m_s2dArcGraph [nIndex].arcDegrees = fSetValue;
		m_s2dArcGraph [nIndex].innerColor = GetColor (fInterValue);
		m_s2dArcGraph [nIndex].outerColor = GetColor (fInterValue);
		
		
		// Rotation is 90 minus the arc, wrapped into 0–360. Example: 180 degrees gives -90, stored
		// as 270.
		float rotationValue = 90 - fSetValue;
		if (rotationValue < 0) 
		{
			rotationValue += 360; 
		}
		m_s2dArcGraph [nIndex].rotation = rotationValue; 

		// Rounds half up for display. Example: 49.5 shows "50%".
		int nViewValue = (int)(fInterValue  + 0.5f);
		m_txtViewValue.text = nViewValue.ToString() + "%";

		return true;
	}
	
	public bool PushValue()
	{
		// push값이 없으면.
		m_bGraphFull =	true;
		int nMax = maxIndex;
		// Graphs with two or fewer arcs never shift and always report full.
		if (nMax <= 1) 
		{
			return true;
		}

		// 역순 
		for (int i = (nMax - 1); i >= 0; i--) 
		{
			// 비활성 상태시
			if (!m_s2dArcGraph [i].gameObject.activeInHierarchy) 
			{
				m_bGraphFull = false;
				continue;
			}

			m_s2dArcGraph [i + 1].arcDegrees = m_s2dArcGraph [i].arcDegrees;
			m_s2dArcGraph [i + 1].innerColor = m_s2dArcGraph [i].innerColor;
			m_s2dArcGraph [i + 1].outerColor = m_s2dArcGraph [i].outerColor;
			m_s2dArcGraph [i + 1].rotation = m_s2dArcGraph [i].rotation;

			m_s2dArcGraph [i + 1].gameObject.SetActive (true);
		}

		return m_bGraphFull;
	}
	
	public void ResetGraph(int nStart = 0, int nEnd = -1)
	{
		// A negative end means through the last slot. A start beyond the range or after the end
		// does nothing.
		if (nEnd < 0) 
		{
			nEnd = maxIndex;
		}

		if (nStart > maxIndex) 
		{
			return;
		}
		if (nEnd > maxIndex) 
		{
			nEnd = maxIndex;
		}
		if (nStart > nEnd) 
		{
			return;
		}

		for (int i = nStart; i <= nEnd; i++) 
		{
			if (m_s2dArcGraph [i].gameObject.activeInHierarchy) 
			{
				m_s2dArcGraph [i].arcDegrees = 0f;

				m_s2dArcGraph [i].gameObject.SetActive (false);
			}
		}

		// After a reset, only multi-slot graphs go back to not full.
		if (maxIndex > 1) 
		{
			m_bGraphFull = false;
		}
		else
		{
			m_bGraphFull = true;
		}
	}

	public float CheckMinMax(float fInValue, float fMin, float fMax)
	{
		if (fInValue < fMin) 
		{
			fInValue = fMin;
		}

		if (fInValue > fMax) 
		{
			fInValue = fMax;
		}

		return fInValue;
	}

	public Color GetColor(float fInValue)
	{
		int nStepNum = 0;

		// Picks the last threshold the value is strictly above, defaulting to 0. Example: steps
		// {0, 30, 70} and value 50 give index 1. Value 0 gives index 0.
		for (int i = 0; i < m_fGradeSteps.Length; i++) 
		{
			if (fInValue > m_fGradeSteps [i]) 
			{
				nStepNum = i;
			}
		}

		return m_gradeColors [nStepNum];
	}

	public bool GraphActive(int nIndex, bool bActive)
	{
		if (nIndex >= m_s2dArcGraph.Length)
		{
			Debug.LogError("[ViewArcGraph::GraphActive] Out of Range!");
			return false;
		}

		// SetActive is called only when the state actually changes.
		if (m_s2dArcGraph [nIndex].gameObject.activeInHierarchy != bActive) 
		{
			m_s2dArcGraph [nIndex].gameObject.SetActive (bActive);
		}

		return true;
	}
}
