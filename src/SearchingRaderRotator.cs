/*
 * Animates a searching screen. One coroutine lights a growing prefix of the circle objects step by
 * step, and another turns the radar object by elapsed time; both loop while m_bRunning is true.
 * BeginScene and ResumeScene start both loops and, after half a second, ask the settings
 * singleton's device control to start connecting. PauseScene and EndScene clear the flag and stop
 * all coroutines, which also cancels a connection start that is still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// -------------------------------------------------------------------------------
////* Script : SearchingRaderRotator
//*
//* Function : Searching 씬에서 레이더의 회전과 서칭 좌표 기능을 하는 스크립트
// -------------------------------------------------------------------------------
public class SearchingRaderRotator : MonoBehaviour, ISceneCommon
{
    public GameObject[] OBJ_SearchingCircle;												// 탐색 좌표 차징 되는 요소들 배열
    public float m_fCircleInterval = 0.5f;                                                  // 탐색 좌표 차징 주기
    protected bool m_bRunning;																// 작동 중 상태 여부 체크
    /// <summary>
    /// One cycle is circle count plus this value in steps, and the steps past the circle count keep
    /// every circle lit. Example: 5 circles and 3 give an 8-step cycle: 0 to 5 circles over steps 0
    /// to 5, then all 5 lit for steps 6 and 7.
    /// </summary>
    public int m_nCircleRestCount = 3;														// 탐색 좌표 갯수보다 몇개 더 휴식 상태인지 결정
    protected int m_nCircleCallCount;														// 탐색 좌표 코루틴을 호출했던 횟수
    public GameObject OBJ_SearchingRader;													// 탐색 레이더 (회전 하게 됨)
    public float m_fRotateInterval = 0.05f;													// 탐색 레이더 회전 주기
    /// <summary>
    /// The radar turns at 360 / this value degrees per second.
    /// </summary>
    public float m_fRotateSpeed = 10;														// 탐색 레이더 한바퀴 도는데 몇 초 걸리는지 결정

    void Awake()
    {
        m_bRunning = false;
    }

    void Start()
    {

    }

    public void BeginScene()
    {
        Debug.Log("SearchingRaderRotater : Begin");

        StartAnimation();
        StartCoroutine(StartBleConnection());
    }

    public void PauseScene()
    {
        Debug.Log("SearchingRaderRotater : Pause");

        StopAnimation();
    }

    public void ResumeScene()
    {
        Debug.Log("SearchingRaderRotater : Resume");

        StartAnimation();
        StartCoroutine(StartBleConnection());
    }

    public void EndScene()
    {
        Debug.Log("SearchingRaderRotater : End");

        StopAnimation();
    }

    public int SetValue(string value)
    {
        Debug.Log("SearchingRaderRotater : Set Value - " + value);

        return 0;
    }

    public void StartAnimation()
    {
        // The guard keeps repeated begin or resume calls from starting duplicate loops.
        if (m_bRunning == true)
        {
            return;
        }

        // Resetting the count starts each run at step 0 with no circles lit.
        m_nCircleCallCount = 0;
        m_bRunning = true;
        StartCoroutine(UpdateCircle());
        StartCoroutine(UpdateRader());
    }

    public void StopAnimation()
    {
        // Clearing the flag alone would end each loop after its current wait; StopAllCoroutines
        // ends the loops at once.
        m_bRunning = false;
        StopAllCoroutines();
    }

    public IEnumerator UpdateCircle()
    {
        do
        {
            int nViewStep = m_nCircleCallCount % (OBJ_SearchingCircle.Length + m_nCircleRestCount);
            m_nCircleCallCount++;
            for (int nElementID = 0; nElementID < OBJ_SearchingCircle.Length; ++nElementID)
            {
                if (nElementID < nViewStep)
                {
                    OBJ_SearchingCircle[nElementID].SetActive(true);
                }
                else
                {
                    OBJ_SearchingCircle[nElementID].SetActive(false);
                }
            }

            yield return new WaitForSeconds(m_fCircleInterval);
        }
        while (m_bRunning);
    }

    public IEnumerator UpdateRader()
    {
        float fPreviousTime = Time.time;

        do
        {
            float fCurrentTime = Time.time;
            float fElapsedTime = fCurrentTime - fPreviousTime;
            fPreviousTime = fCurrentTime;

            // Example: 0.05 s elapsed with a speed of 10 gives 1.8 degrees. The angle follows
            // actual elapsed time, so the rate holds even when waits run long.
            float fRotateAngle = (fElapsedTime * 360) / m_fRotateSpeed;
            OBJ_SearchingRader.transform.Rotate(0, 0, -fRotateAngle);

            yield return new WaitForSeconds(m_fRotateInterval);
        }
        while (m_bRunning);
    }

    IEnumerator StartBleConnection()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton_Settings.getInstance._controlDevice.StartConnect();

        yield return null;
    }
}
