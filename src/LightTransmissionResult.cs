/*
 * Turns a UV sensor reading into a protection percentage and animates a concentric arc graph
 * toward it. The graph also shows a grade text, blinks colors at low values, drives the lock and
 * reset buttons and runs an auto-off timeout. UpdateSensorValue stores the reading, the target
 * percent and the animation speed. The UpdateGraph coroutine moves the displayed percent toward
 * that target by a speed-limited step each interval, then refreshes the graph, the grade, the
 * buttons, the blinking and the device state. Setting m_bLockMode ends the coroutine loop and
 * freezes the display. Unlocking, resetting, BeginScene and ResumeScene restart it by name, and
 * PauseScene and EndScene stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// -------------------------------------------------------------------------------
////* Script : LightTransmissionResult
//*
//* Function : Application Light Transmission Result 씬의 컨트롤하는 스크립트
// -------------------------------------------------------------------------------
public class LightTransmissionResult : MonoBehaviour, ISceneCommon
{
    protected float m_fUvValue;                                     // 현재 센싱된 UV 값 ( 0 ~ 100 )
    public float m_fGraphInterval = 0.02f;                        // 그래프 갱신 주기
    /// <summary>
    /// The per-tick step in UpdateGraph is 100 * elapsed / speed; with a 0.02 s interval and 0.6 s
    /// this is about 3.33 points per tick.
    /// </summary>
    public float m_fGraphSpeed = 0.6f;                            // 그래프가 0%에서 100%로 차오르는 시간 (초 단위)                                     
    /// <summary>
    /// Divisor in ComputeProtectionPercent: a reading at or above this value maps to 0% protection,
    /// and a reading of 0 maps to 100%.
    /// </summary>
    public float m_fUvMaxValue;                                     // 그래프가 100% 차오르게 하는 센서값
    public ViewArcGraph m_arcGraph;										// 동심원 그래프
    public GameObject m_objUVProtectionResultTitle;					// UV Protection Result 텍스트 오브젝트
    public Text m_txtUVProtectionResult;									// UV Protection Result가 몇인지 표시하는 텍스트
    public TextColorBlinking m_valueColorBlinking;							// 숫자 텍스트 색상 Blinking 제어 스크립트 
    public ShaderColorBlinking m_graphColorBlinking;						// 그래프 색상 Blinking 제어 스크립트
    /// <summary>
    /// Compared with &lt;= against the displayed percent, so a displayed 0% also blinks when this
    /// is zero or more.
    /// </summary>
    public float m_fBlinkingValue;									// Blinking 상태 돌입하는 값
    /// <summary>
    /// GetUVProtectionValueID keeps the highest index whose step the value strictly exceeds, so
    /// steps are read in ascending order. m_strGradeTextID must be at least as long as this array.
    /// </summary>
    public float[] m_fGradeSteps;                                   // UV 등급 범위, 1, 2, 3, 4, 5단계 순서로 배열됨
    public string[] m_strGradeTextID;                               // UV Protection Result 등급 이미지의 ID, 1, 2, 3, 4, 5 순서로 배열됨
    /// <summary>
    /// Index 0 is shown while unlocked and index 1 while locked.
    /// </summary>
    public string[] m_strButtonTextID;                              // Lock/Unlock 버튼 텍스트의 ID, Lock, Unlock 순서로 배열됨
    public Button m_btnLockUnlockButton;                            // Lock/Unlock 버튼
    public Text m_txtLockUnlockButton;                              // Lock/Unlock 버튼에 속해 있는 텍스트
    public Button m_btnResetButton;                                 // Reset 버튼
    public Text m_txtResetText;                                     // Reset 버튼에 속해 있는 텍스트
    protected const float _ALPHA_ENABLE = 1.0f;
    protected const float _ALPHA_DISABLE = 0.375f;
    /// <summary>
    /// Target that UpdateGraph moves the display toward; set only through ComputeProtectionPercent.
    /// </summary>
    protected float m_fProtectionPercent;                           // 사용자에게 보여질 Percent 값
    /// <summary>
    /// Displayed percent. It changes by at most one step per coroutine tick and drives the graph,
    /// the grade, the button state, the blinking and the auto-off logic.
    /// </summary>
    protected float m_fViewPercent;                                 // 순간 순간 반영되는 Percent 값
    protected bool m_bLockMode;                                     // 현재 락 상태 인지 판단
    public float m_fAutoOffEnableTime = 3 * 60;						// Auto Off 진입 가능 시간 (초) 
    /// <summary>
    /// Seconds for a full 0 to 100 sweep currently in use: either m_fGraphSpeed or a fifth of it,
    /// chosen in UpdateSensorValue.
    /// </summary>
    protected float m_fVariableSpeed;                               // 변화량
    /// <summary>
    /// Reset at BeginScene and on each tick where the display falls to zero from a positive value.
    /// Auto-off counts from here.
    /// </summary>
    protected float m_fZeroValueTime;                               // 최종적으로 0%가 보여진 시간 기록
    /// <summary>
    /// While true, UpdateSensorValue replaces every reading with 100 until one reading above 98
    /// arrives.
    /// </summary>
    protected bool m_bValueUnstable = true;                         // UV 센서의 초기 값이 불안정한 상태인지 체크

    /// <summary>
    /// UpdateUI runs first on the values left from the last visit. If the scene was left locked,
    /// the stored percents survive, no coroutine starts and the display stays frozen.
    /// </summary>
    public void BeginScene()
    {
        Debug.Log("LightTransmission : Begin");

        UpdateUI();

        if (m_valueColorBlinking.isBlinking == true)
        {
            m_valueColorBlinking.stopBlingking();
        }

        if (m_graphColorBlinking.isBlinking == true)
        {
            m_graphColorBlinking.stopBlingking();
        }

        // The graph is reset whether or not lock mode is set.
        m_arcGraph.ResetGraph(0);
        ActiveResetButton(false);
        m_fZeroValueTime = Time.time;

        if (m_bLockMode == false)
        {
            m_fProtectionPercent = 0;
            m_fViewPercent = 0;
            // A stored reading of 100 gives 0% protection when m_fUvMaxValue is 100 or less. The
            // display starts empty until real readings arrive.
            m_fUvValue = 100;
            // Re-arms the gate so readings are ignored again until one exceeds 98.
            m_bValueUnstable = true;

            m_fVariableSpeed = m_fGraphSpeed;
            // Started by name so that StopAllCoroutines in PauseScene and EndScene ends it.
            StartCoroutine("UpdateGraph");
        }

        AppControllerBinding.setStateDevicebyAct(true);
    }

    public void PauseScene()
    {
        Debug.Log("LightTransmission : Pause");

        // m_bLockMode is left unchanged, so ResumeScene restarts the graph only if the scene was
        // unlocked when paused.
        StopAllCoroutines();

        AppControllerBinding.setStateDevicebyAct(false);
    }

    public void ResumeScene()
    {
        Debug.Log("LightTransmission : Resume");

        UpdateUI();

        if (m_valueColorBlinking.isBlinking == true)
        {
            m_valueColorBlinking.stopBlingking();
        }

        if (m_graphColorBlinking.isBlinking == true)
        {
            m_graphColorBlinking.stopBlingking();
        }

        // Values are not reset here, so the animation continues from the last displayed percent.
        if (m_bLockMode == false)
        {
            StartCoroutine("UpdateGraph");
        }

        AppControllerBinding.setStateDevicebyAct(true);
    }

    public void EndScene()
    {
        Debug.Log("LightTransmission : End");

        StopAllCoroutines();
    }

    /// <summary>
    /// The argument is only logged; the method always returns 0.
    /// </summary>
    public int SetValue(string value)
    {
        Debug.Log("LightTransmission : Set Value - " + value);

        return 0;
    }

    /// <summary>
    /// Draws m_fViewPercent, not the freshly computed target, so it shows the current animation
    /// position rather than jumping to the target.
    /// </summary>
    public void UpdateUI()
    {
        // 버튼 텍스트 설정
        if (m_bLockMode == true)
        {
            m_txtLockUnlockButton.text = m_strButtonTextID[1];
        }
        else
        {
            m_txtLockUnlockButton.text = m_strButtonTextID[0];
        }

        // UV Protection 계산
        m_fProtectionPercent = ComputeProtectionPercent(m_fUvValue);

        // 동심원 그래프 갱신
        m_arcGraph.SetValue(m_fViewPercent);

        // UV Protction Result 등급 갱신
        m_txtUVProtectionResult.text = GetUVProtectionValueID(m_fViewPercent);

        // 0%일때는 텍스트 안보이게 하기
        if (m_fViewPercent < 1)
        {
            m_objUVProtectionResultTitle.SetActive(false);
        }
        else
        {
            m_objUVProtectionResultTitle.SetActive(true);
        }
    }

    // 그래프 갱신 루틴
    public IEnumerator UpdateGraph()
    {
        float fMax = 100;       // 100%
        float fPreviousTime = Time.time;
        // Starts at 0, so the first tick with a positive display runs the branch that re-enables
        // the device state.
        float fPreviousViewPercent = 0;

        do
        {
            // Waits first, so the first refresh comes one interval after the start.
            yield return new WaitForSeconds(m_fGraphInterval);

            // 경과 시간에 따른 동그라미 갱신
            float fCurrentTime = Time.time;
            float fElapsedTime = fCurrentTime - fPreviousTime;
            // Example: elapsed 0.02 s with speed 0.6 gives 3.33; with speed 0.12 it gives 16.7.
            float fMaxChangeValue = (fMax * fElapsedTime) / m_fVariableSpeed;

            fPreviousTime = fCurrentTime;

            // The display steps by a full amount while the target is more than one step away,
            // otherwise it snaps to the target. Example: view 40, target 42 and step 3.33 fail
            // both tests, so the view becomes 42.
            if ((m_fViewPercent + fMaxChangeValue) < m_fProtectionPercent)
            {
                m_fViewPercent += fMaxChangeValue;
            }
            else if ((m_fViewPercent - fMaxChangeValue) > m_fProtectionPercent)
            {
                m_fViewPercent -= fMaxChangeValue;
            }
            else
            {
                m_fViewPercent = m_fProtectionPercent;
            }

            // Uv Percent 보고 Lock 버튼 제어
            if (m_fViewPercent < 1)
            {
                ActiveLockButton(false);
            }
            else
            {
                ActiveLockButton(true);
            }

            // 동심원 그래프 갱신
            m_arcGraph.SetValue(m_fViewPercent);

            // UV Protection Result 등급 갱신
            m_txtUVProtectionResult.text = GetUVProtectionValueID(m_fViewPercent);

            // 0%일때는 텍스트 안보이게 하기
            if (m_fViewPercent < 1)
            {
                m_objUVProtectionResultTitle.SetActive(false);
            }
            else
            {
                m_objUVProtectionResultTitle.SetActive(true);
            }

            // Auto Off 제어
            if (m_fViewPercent <= 0.0f)
            {
                if (fPreviousViewPercent > 0.0f)
                {
                    m_fZeroValueTime = Time.time;
                    Debug.Log("[Auto Off] Time Update : " + m_fZeroValueTime);
                }

                float fElapsedZeroTime = fCurrentTime - m_fZeroValueTime;
                // Checking the current state first means the device state is switched off only
                // once per zero period. The default timeout is 180 s.
                if (fElapsedZeroTime > m_fAutoOffEnableTime && AppControllerBinding.getStateDevicebyAct())
                {
                    Debug.Log("[Auto Off] Enable... : " + fElapsedZeroTime);
                    AppControllerBinding.setStateDevicebyAct(false);
                }
            }
            else if (m_fViewPercent > 0.0f && fPreviousViewPercent <= 0.0f)
            {
                if (!AppControllerBinding.getStateDevicebyAct())
                {
                    Debug.Log("[AutoOff] Disable...");
                    AppControllerBinding.setStateDevicebyAct(true);
                }
            }

            // Must be updated after the auto-off checks, because they compare against the previous
            // tick's value.
            fPreviousViewPercent = m_fViewPercent;

            // 값에 따른 블링킹
            if (m_fViewPercent <= m_fBlinkingValue)
            {
                if (m_valueColorBlinking.isBlinking == false)
                {
                    m_valueColorBlinking.startBlinking();
                }

                if (m_graphColorBlinking.isBlinking == false)
                {
                    m_graphColorBlinking.startBlinking();
                }
            }
            else
            {
                if (m_valueColorBlinking.isBlinking == true)
                {
                    m_valueColorBlinking.stopBlingking();
                }

                if (m_graphColorBlinking.isBlinking == true)
                {
                    m_graphColorBlinking.stopBlingking();
                }
            }
        }
        while (m_bLockMode == false);
    }

    /// <summary>
    /// Example: with steps {0, 20, 40, 60, 80}, an input of 45 exceeds 0, 20 and 40 and returns
    /// text index 2. An input of 0 exceeds nothing and returns index 0, as does an empty steps
    /// array.
    /// </summary>
    public string GetUVProtectionValueID(float fInValue)
    {
        int nGradeID = 0;

        for (int nStepID = 0; nStepID < m_fGradeSteps.Length; ++nStepID)
        {
            if (fInValue > m_fGradeSteps[nStepID])
            {
                nGradeID = nStepID;
            }
        }

        return m_strGradeTextID[nGradeID];
    }

    // 현재 센서 값을 인자로 받아 그에 따라 UV Protection 값 계산
    public void UpdateSensorValue(float fUvValue)
    {
        if (m_bValueUnstable == true)
        {
            m_fUvValue = 100f;
            if (fUvValue > 98f)
            {
                m_bValueUnstable = false;
            }
        }
        else
        {
            m_fUvValue = fUvValue;
        }

        m_fProtectionPercent = ComputeProtectionPercent(m_fUvValue);

        // 차이값에 따라 변화량 수정
        if (Mathf.Abs(m_fProtectionPercent - m_fViewPercent) < 2.0)
        {
            m_fVariableSpeed = m_fGraphSpeed / 5;
        }
        else
        {
            m_fVariableSpeed = m_fGraphSpeed;
        }
    }

    /// <summary>
    /// The reading is scaled to a percentage of m_fUvMaxValue, clamped to 0..100 and inverted.
    /// Example: with a maximum of 50, a reading of 20 gives 40% and returns 60; a reading of 60
    /// gives 120, clamped to 100, and returns 0; a negative reading returns 100.
    /// </summary>
    public float ComputeProtectionPercent(float fUvValue)
    {
        float fProtectionPercent = (fUvValue * 100.0f) / m_fUvMaxValue;

        // 비정상 센서 값 클램프
        if (fProtectionPercent < 0)
        {
            fProtectionPercent = 0;
        }

        if (fProtectionPercent > 100)
        {
            fProtectionPercent = 100;
        }

        return (100 - fProtectionPercent);
    }

    /// <summary>
    /// In view mode, each press pushes the current value onto the graph and enables Reset until the
    /// graph reports full; the next press then locks. From lock mode, a press unlocks and restarts
    /// the animation. UpdateUI refreshes the button label either way.
    /// </summary>
    public void OnClickedLockUnlock()
    {
        // From Lock
        if (m_bLockMode == true)
        {
            m_bLockMode = false;
            StartCoroutine("UpdateGraph");
        }
        // From View
        else
        {
            if (m_arcGraph.pushFull == false)
            {
                m_arcGraph.PushValue();
                ActiveResetButton(true);
            }
            else
            {
                // Setting lock mode here is enough to stop the running coroutine after its next
                // tick.
                m_bLockMode = true;
            }
        }

        UpdateUI();
    }

    public void OnClickedReset()
    {
        // Clears the graph whatever the mode. If it was locked, the animation is restarted.
        m_arcGraph.ResetGraph(1);

        if (m_bLockMode == true)
        {
            m_bLockMode = false;
            StartCoroutine("UpdateGraph");
        }

        ActiveResetButton(false);
        UpdateUI();
    }

    /// <summary>
    /// Acts only when the interactable state differs from the request. It then sets the label alpha
    /// to 1.0 or 0.375 and keeps the label's RGB.
    /// </summary>
    public void ActiveResetButton(bool bActive)
    {
        if (bActive == true)
        {
            if (m_btnResetButton.interactable == false)
            {
                m_btnResetButton.interactable = true;
                Color color = m_txtResetText.color;
                color.a = _ALPHA_ENABLE;
                m_txtResetText.color = color;
            }
        }
        else
        {
            if (m_btnResetButton.interactable == true)
            {
                m_btnResetButton.interactable = false;
                Color color = m_txtResetText.color;
                color.a = _ALPHA_DISABLE;
                m_txtResetText.color = color;
            }
        }
    }

    /// <summary>
    /// Same pattern as ActiveResetButton for the lock button. UpdateGraph calls it every tick and
    /// disables the button whenever the display is below 1%.
    /// </summary>
    public void ActiveLockButton(bool bActive)
    {
        if (bActive == true)
        {
            if (m_btnLockUnlockButton.interactable == false)
            {
                m_btnLockUnlockButton.interactable = true;
                Color color = m_txtLockUnlockButton.color;
                color.a = _ALPHA_ENABLE;
                m_txtLockUnlockButton.color = color;
            }
        }
        else
        {
            if (m_btnLockUnlockButton.interactable == true)
            {
                m_btnLockUnlockButton.interactable = false;
                Color color = m_txtLockUnlockButton.color;
                color.a = _ALPHA_DISABLE;
                m_txtLockUnlockButton.color = color;
            }
        }
    }
}
