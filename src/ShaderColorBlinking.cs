/*
 * Ping-pongs a renderer's material color between two colors until stopped, then puts back the
 * color saved at start. startBlinking saves the color and launches one coroutine. The coroutine
 * steps a 0–1 factor by elapsed time and reverses at each end. stopBlingking ends the loop and
 * restores the saved color.
 */
using UnityEngine;
using System.Collections;

public class ShaderColorBlinking : MonoBehaviour 
{
	public Renderer m_targetRenderer;
	protected Color COLOR_DefaultColor;
	public Color COLOR_StartColor;
	public Color COLOR_EndColor;
	protected bool m_bBlinkingStart;
	public float m_fUpdateInterval = 0.03f;
	public float m_fBlinkingSpeed = 1f;
	
	public bool isBlinking
	{
		get { return m_bBlinkingStart; }
	}
	
	// Use this for initialization
	void Start () 
	{
		m_bBlinkingStart = false;	
	}
	
	public void startBlinking()
	{
		// Guards against a second coroutine and against overwriting the saved default color with a
		// blink color.
		if(m_bBlinkingStart)
		{
			return;
		}
		
		COLOR_DefaultColor = m_targetRenderer.material.color;
		m_bBlinkingStart = true;
		
		StartCoroutine(shaderBlinking());
	}
	
	public void stopBlingking()
	{
		if(!m_bBlinkingStart)
		{
			return;
		}
		
		m_bBlinkingStart = false;
		// StopAllCoroutines halts the loop at once, and would also stop any other coroutine on
		// this component.
		StopAllCoroutines();
		
		m_targetRenderer.material.color = COLOR_DefaultColor;
	}
	
	IEnumerator shaderBlinking()
	{
		
		float fPreviousTime = Time.time;
		bool bChangeEnd = true;
		float fCurrentChange = 0f;
		
		while(m_bBlinkingStart)
		{
			float fCurrentTime = Time.time;
			float fElapsedTime = fCurrentTime - fPreviousTime;
			
			// The step is scaled by real elapsed time, so the factor moves 1/m_fBlinkingSpeed per
			// second. Example: speed 1 and interval 0.03 give about 0.03 per step and a 2-second
			// full cycle.
			float fMaxChangeValue = 1f * fElapsedTime/m_fBlinkingSpeed;
			fPreviousTime = fCurrentTime;
			
			if(bChangeEnd)
			{
				fCurrentChange += fMaxChangeValue;
			}
			else
			{
				fCurrentChange -= fMaxChangeValue;
			}
			
			// Clamping at 0 or 1 flips the direction, so the color bounces between the start and
			// end colors.
			if(fCurrentChange >= 1f)
			{
				fCurrentChange = 1f;
				bChangeEnd = false;	
			}
			else if(fCurrentChange <= 0f)
			{
				fCurrentChange = 0f;
				bChangeEnd = true;
			}
			
			m_targetRenderer.material.color = Color32.Lerp(COLOR_StartColor, COLOR_EndColor, fCurrentChange);
			
			
			
			yield return new WaitForSeconds(m_fUpdateInterval);
		}
		
	}
}
