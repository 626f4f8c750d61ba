/*
 * Drives a Bluetooth blue-light sensor through AppControllerBinding and reports its state to the
 * UI. Public entry points (StartConnect, SensorPause, SensorResume, StopConnect) and plugin
 * callbacks that pass numeric or '/'-separated strings all update one receive status. Every status
 * change goes through setReceiveStatusType, which forwards it to ControlMain and
 * BluespecAndroidBinding. A connect runs finding → connected → calibration steps → calibration
 * stop, then sensor start. While m_bCalibrationMode is set, sensor readings are dropped. Errors,
 * Bluetooth power checks and app focus changes all funnel into showError or the pause/resume pair.
 */
using UnityEngine;
using UnityEngine.UI;



public class Control_Device : MonoBehaviour 
{
	
	/// <summary>
	/// Set by hardwareAttached and cleared by hardwareDetached; nothing in this class reads it.
	/// </summary>
	private bool m_bBleConnected					= false;
	/// <summary>
	/// True from StartConnect until calibration stops, errors or the device detaches. While it is
	/// true, blueLightValue discards readings, and hijackEquipmentCheckSuccess starts LED
	/// calibration instead of running.
	/// </summary>
	private bool m_bCalibrationMode					= false;
	/// <summary>
	/// Set when calibration stops on blueLightSensor1, and cleared on StopConnect or detach. While
	/// false, a sensor1 equipment check in the running branch triggers another calibration pass.
	/// </summary>
	private bool m_bCalibratedUV					= false;
	private bool m_bCalibratedHEV					= false;
	
	private int m_nDeviceType						= 0;
    public Control_Battery m_controlBattery         = null;
    public ControlMain m_controlMain                = null;

	/// <summary>
	/// Refreshed from AppControllerBinding.getSensorName() in most callbacks, so it reflects the
	/// plugin's current sensor rather than only what Start set.
	/// </summary>
	private SensorNamer m_emSensorType				= SensorNamer.blueLightSensor1;
    private ReceiveStatusType m_emReceiveStatus     = ReceiveStatusType.defaultStatus;
    /// <summary>
    /// Counts low-battery readings (10 or less). Readings above 10 do not reset it, so three low
    /// readings need not be consecutive. It is cleared by showError, connect, stop, resume and
    /// calibration steps.
    /// </summary>
    private int m_nBatteryWarningCount              = 0;
	

	/// <summary>
	/// Holds the latest parsed reading. ControlMain receives the value stored before the newest
	/// message.
	/// </summary>
	private float m_fSensorValue						= 0f;

	
	// hijack호출 및 초기화
	private void Awake()
	{
		// Registers this instance with the settings singleton in Awake, so it is reachable before
		// any Start runs.
		Singleton_Settings.getInstance.SetControlDevice(this);
	}

    // 스크립트 실행
	void Start () 
	{
		// 초기값 입력
		m_bCalibratedUV 						= false;
		m_bCalibratedHEV						= false;
		m_bCalibrationMode						= false;
        m_nBatteryWarningCount                  = 0;
		m_emSensorType 							= SensorNamer.blueLightSensor1;
        m_emReceiveStatus                       = ReceiveStatusType.defaultStatus;

		// Tells the plugin which sensor type to expect before any connect attempt.
		AppControllerBinding.setSensorMode(m_emSensorType);

	}
	
	// 센서체크 기능 1
	public bool StartConnect()
	{
		Debug.Log("[ControlDevice] Start Connect...");
		// Only an idle status (default or disconnected) may start a connect. Any in-progress or
		// running state returns false without touching the plugin.
		if (m_emReceiveStatus != ReceiveStatusType.defaultStatus &&
			m_emReceiveStatus != ReceiveStatusType.disconnectedStatus)
        {
            Debug.Log ("Already Running...");
            return false;
        }

        // 블루투스 이벤트 받기
        if(!changeBlueSpecBluetoothAccessAllowance())
        {
            return false;
        }

		// hijack에 상태 확인
		AppControllerBinding.setSensorMode (m_emSensorType);

		// Calibration mode is raised before the sensor starts, so readings that arrive during the
		// equipment check are ignored.
		m_bCalibrationMode = true;
        m_nBatteryWarningCount = 0;
		setReceiveStatusType (ReceiveStatusType.findingStatus);

		// 센서 시작
		AppControllerBinding.SensorStart (m_emSensorType);
		return true;
	}

    public bool SensorPause()
    {
        Debug.Log("[ControlDevice] Sensor Pause...");

        // 실행 상태가 아니라면
        if (m_emReceiveStatus != ReceiveStatusType.runningStatus)
        {
            return false;
        }

        // 센서 중지
        AppControllerBinding.hijackStop(false);

        // 실행 정지로 셋팅
        setReceiveStatusType(ReceiveStatusType.pausedStatus);

        return true;
    }

    public bool SensorResume()
    {
        Debug.Log("[ControlDevice] Sensor Resume...");

        // 재개상태가 아니면 실행 취소
        if(m_emReceiveStatus != ReceiveStatusType.pausedStatus)
        {
            return false;
        }

        // 블루투스 허용 확인
        if (!changeBlueSpecBluetoothAccessAllowance())
        {
            return false;
        }

        // 실행 재개 셋팅
        setReceiveStatusType(ReceiveStatusType.runningStatus);

        m_nBatteryWarningCount = 0;
        // Resuming skips calibration, so readings are accepted immediately.
        m_bCalibrationMode = false;

        // 센서 시작
        AppControllerBinding.SensorStart(m_emSensorType);

        return true;
    }

	// 블루투스 연결 해제
	public bool StopConnect()
	{
		Debug.Log("[ControlDevice] Stop Connect...");
		// Returns false when already idle. showError(turnOffBluetooth) can call this in any state,
		// so the check keeps it from re-stopping.
		if (m_emReceiveStatus == ReceiveStatusType.defaultStatus ||
			m_emReceiveStatus == ReceiveStatusType.disconnectedStatus)
        {
            Debug.Log ("Not Running...");
            return false;
        }
        
		AppControllerBinding.hijackStop(true);
		setReceiveStatusType (ReceiveStatusType.defaultStatus);
		m_bCalibratedUV = m_bCalibratedHEV = false;
		m_bCalibrationMode = false;
        m_nBatteryWarningCount = 0;
        return true;
    }

    //장비 체크
    public void hijackEquipmentCheckSuccess()
	{
		// Callbacks for sensor types other than blueLightSensor1/2 are ignored after the type is
		// logged.
		m_emSensorType = (SensorNamer)AppControllerBinding.getSensorName();
		Debug.Log ("hijackEquipmentCheckSuccess with ctype - " + m_emSensorType);
        Debug.Log ("hijackEquipmentCheckSuccess with status - " + m_emReceiveStatus);

        if(m_emSensorType != SensorNamer.blueLightSensor1 && m_emSensorType != SensorNamer.blueLightSensor2)
            return;

        setReceiveStatusType (ReceiveStatusType.connectedStatus);

        // First check after StartConnect on sensor1 with calibration mode still on begins LED
        // calibration. This path requires m_controlMain to be assigned.
        if(m_bCalibrationMode && m_emSensorType == SensorNamer.blueLightSensor1)
        {
            m_controlMain.BleCalibrationCount(30);
            Debug.Log ("Calibration Start...");
			AppControllerBinding.setCalibrateLED1(m_emSensorType);
        }
        else
        {
            Debug.Log ("팝업 표시 완료 - Indicator 해제");
            setReceiveStatusType(ReceiveStatusType.runningStatus);
            
            // UV센서 보정 시작
            if (m_emSensorType == SensorNamer.blueLightSensor1 && !m_bCalibratedUV)
            {
                m_bCalibrationMode = false;
                if (!AppControllerBinding.isSensorStart ())
                {
                    // If Bluetooth is off, showError has already run StopConnect, so this returns
                    // without starting.
                    if(!changeBlueSpecBluetoothAccessAllowance())
                    {
                        return;
                    }
                    AppControllerBinding.SensorStart(m_emSensorType);

					AppControllerBinding.logTest();
                }
                else
                {
                    setReceiveStatusType(ReceiveStatusType.connectedStatus);
                    m_controlMain.BleCalibrationCount(10);
                    m_nBatteryWarningCount = 0;
					AppControllerBinding.setCalibrateLED1(m_emSensorType);
                    

                }
            }
        }
    }

	// 블루라이트 측정값 수신
	public void blueLightValue(string msg)
	{
		BluespecAndroidBinding.getInstance.writeFileLog ("blueLightValue = " + msg);
		m_emSensorType = (SensorNamer)AppControllerBinding.getSensorName();

		if(m_emSensorType != SensorNamer.blueLightSensor1 && m_emSensorType != SensorNamer.blueLightSensor2)
			return;

		// 보정중에는 측정값을 무시합니다.
        if(m_bCalibrationMode)
            return;
		BluespecAndroidBinding.getInstance.writeFileLog ("blueLightValue #1 = " + msg);

		float fValue = 0f;

		// InvariantCulture makes "12.5" parse the same under any device locale. Non-numeric text
		// throws here, after the log lines.
		fValue = float.Parse(msg, System.Globalization.CultureInfo.InvariantCulture);

        // 전 측정치를 이용한 효과를 보입니다.
        if(m_controlMain)
        {
            m_controlMain.BleSensorValue(m_fSensorValue);
        }

		m_fSensorValue = fValue;
	}



	// 보정값 처리. state 를 확인합니다.
	public void calibrateStateWithCountNum(string msg)
	{
		// msg is "state/count", for example "3/100". Both parts go through int.Parse, so a missing
		// '/' or non-numeric text throws.
		string[] split = msg.Split (new char[]{'/'});

		CalibrateState emCalibrateState = (CalibrateState)int.Parse (split [0]);
		int nNum = int.Parse (split [1]);


		Debug.Log ("calibrate with state = " + emCalibrateState);
		m_emSensorType = (SensorNamer)AppControllerBinding.getSensorName();

		switch (emCalibrateState) 
		{
		case CalibrateState.start:
			break;
		case CalibrateState.count:
			break;
		case CalibrateState.stop:
            // Calibration stop clears calibration mode so readings flow. The sensor restarts only
            // when the count is exactly 100.
            m_bCalibrationMode = false;

            m_controlMain.BleCalibrationCount(100);

			if (m_emSensorType == SensorNamer.blueLightSensor1) 
			{
				m_bCalibratedUV = true;
			}

			// success
			if (nNum == 100)             // 보정 성공
				SensorStart();

			break;
		case CalibrateState.calibrateError:
            Debug.Log("Connection Error : view 1");
			// A calibration error flags the device inactive and, when the count is 0, stops the
			// plugin before starting the sensor again with the current type.
			AppControllerBinding.setStateDevicebyAct(false);
			m_bCalibrationMode = false;

			if (nNum == 0)
				SensorStop();
			AppControllerBinding.SensorStart (m_emSensorType);
			break;

		}
    }


    //////////////////////////////////////////
    // Bluetooth 상태 받기  begin
    public void hardwarePoweredOn()
	{
        Debug.Log("Call : hardwarePoweredOn");
		// Every power-state callback only re-checks Bluetooth. When power is off, that check shows
		// the Bluetooth error and stops the connection.
		changeBlueSpecBluetoothAccessAllowance();
	}
	
	public void hardwarePoweredOff()
	{
		Debug.Log("Call : hardwarePoweredOff");
		changeBlueSpecBluetoothAccessAllowance();
	}
	
	private void hardwareStateError(string msg)
	{
		Debug.Log("Call : hardwareStateError - " + msg);
		changeBlueSpecBluetoothAccessAllowance();
	}

	// 장비 연결됨
	public void hardwareAttached()
	{
		Debug.Log("Call : hardwareAttached");
		m_bBleConnected = true;

        if (m_controlBattery)
        {
            m_controlBattery.setBleConnectState(true);
        }

        // Attach advances the status only during a StartConnect search. An attach in any other
        // state just updates the battery view.
        if (m_emReceiveStatus == ReceiveStatusType.findingStatus)
        {
            setReceiveStatusType (ReceiveStatusType.connectedStatus);
            m_controlMain.BleCalibrationCount(20);
            m_nBatteryWarningCount = 0;
        }
	}

	// 장비 연결 해제
	public void hardwareDetached(string msg)
	{
		m_bBleConnected = false;
		// msg must be the integer value of a HijackError. Non-numeric text throws before any
		// cleanup runs.
		HijackError errorType = (HijackError)int.Parse (msg);

		Debug.Log("Call : hardwareDetached - Error = " + errorType);

        // 보정중이었으면 취소
        if (m_bCalibrationMode)
        {
            AppControllerBinding.stopCalibrateTimer(false);
            calibrateStateWithCountNum("3/100");
           
            // 보정취소
            AppControllerBinding.hijackInstanceReset();
        }

        // Battery을 끝냅니다.
        if (m_controlBattery && m_controlBattery.isActiveAndEnabled)
        {
            m_controlBattery.setBattery(0, 0);
        }
		AppControllerBinding.resetMedianBattery();
        AppControllerBinding.hijackInstanceReset();

        m_bCalibrationMode = false;
		m_bCalibratedUV = false;
		m_bCalibratedHEV = false;

        if (m_controlBattery)
        {
            m_controlBattery.setBleConnectState(false);
        }

        // An error is raised only if a connection was in progress. A detach after StopConnect,
        // which sets default status, stays silent.
        if(m_emReceiveStatus != ReceiveStatusType.defaultStatus)
        {
            // Error로 스위치
            showError(errorType);
        }

	}
	
	// 장비 인식 상태시 1
	public void checkCalibration3(string msg)
	{
		Debug.Log("Call : checkCalibration3 - " + msg);
		// Only 1 and 2 change status. Any other number just clears the battery warning count.
		int typeNumber = int.Parse (msg);

		switch (typeNumber) {
		case 1:
			setReceiveStatusType(ReceiveStatusType.calibrateStatus1 );
            m_controlMain.BleCalibrationCount(50);
			break;
		case 2:
			setReceiveStatusType(ReceiveStatusType.calibrateStatus2 );
            m_controlMain.BleCalibrationCount(75);
			break;
		}
        m_nBatteryWarningCount = 0;
    }

    public void appEnterBackground()
    {    
		
        if (m_controlBattery && m_controlBattery.isActiveAndEnabled)
        {
            m_controlBattery.setBattery(0, 0);
        }
		AppControllerBinding.resetMedianBattery();
		// SensorPause acts only when the status is running, so backgrounding while idle or
		// calibrating only clears the battery display.
		SensorPause();
    }

    public void appEnterForeground()
    {
        m_emSensorType = (SensorNamer)AppControllerBinding.getSensorName ();

		// Foreground handling is skipped unless the plugin reports a blue-light sensor.
		if(m_emSensorType != SensorNamer.blueLightSensor1 && m_emSensorType != SensorNamer.blueLightSensor2)
			return;

        changeBlueSpecBluetoothAccessAllowance();
        // SensorResume proceeds only from the paused status set in appEnterBackground.
        SensorResume();
    }/////////////////////////////////////////////


    public void sendBatteryValue(string msg)
    {

        // msg is "level/sub", for example "8/2". The level drives the low-battery check.
        string[] split = msg.Split(new char[] { '/' });

        int nNum = int.Parse(split[0]);
        int nSubNum = int.Parse(split[1]);

        if(m_controlBattery && m_controlBattery.isActiveAndEnabled)
        {
           m_controlBattery.setBattery(nNum, nSubNum);
        }

        // 10%이하일떄 3번 체크
        if (nNum <= 10)
        {
            // Example: levels 9, 50, 7, 6 give counts 1, 1, 2, 3. The third low reading shows
            // batteryLow and resets the count to 0.
            m_nBatteryWarningCount++;

            if(m_nBatteryWarningCount >= 3)
            {
               showError(HijackError.batteryLow);
               m_nBatteryWarningCount = 0;
            }
           
        }
    }

	private void SensorStart()
	{
		// Reached from calibration stop with count 100. If Bluetooth is off, calibration mode
		// stays as the caller left it.
		if (!changeBlueSpecBluetoothAccessAllowance ()) 
        {
			return;
        }

		m_bCalibrationMode = false;
		AppControllerBinding.SensorStart (m_emSensorType);
	}

	private void SensorStop()
	{
		// Refreshes the sensor type, marks the device inactive, and fully stops the plugin, in
		// that order.
		m_emSensorType = (SensorNamer) AppControllerBinding.getSensorName ();
		AppControllerBinding.setStateDevicebyAct (false);
		AppControllerBinding.hijackStop (true);
	}



    // 블루투스 on False면 팝업 띄움
	private bool changeBlueSpecBluetoothAccessAllowance()
	{
		// Central Bluetooth gate used before every sensor start. When power is off, it also
		// triggers the turnOffBluetooth error path.
		if(!AppControllerBinding.isPoweredOn())
		{
            showError(HijackError.turnOffBluetooth);

            return false;

        }
        
        return true;
    }

	// 에러코드 핸들링 
    private void showError(HijackError error)
    {
        Debug.Log("Call : showError - " + error);

        m_emSensorType = (SensorNamer)AppControllerBinding.getSensorName();

        // Every error clears the battery warning count and tells the plugin the current action
        // stopped, before the per-error status change.
        m_nBatteryWarningCount = 0;

        // 과정 중단 Flag
        AppControllerBinding.setStateDevicebyAct(false);


        switch(error)
        {
            // 장비연결 오류 (재시작)
            case HijackError.connectionError:
                setReceiveStatusType(ReceiveStatusType.disconnectedStatus);
                break;
            // 배터리 부족(다른 액션 X)
            case HijackError.batteryLow:
                break;
            // 블루투스 꺼짐 (정지)
			case HijackError.turnOffBluetooth:
				// Bluetooth off disconnects fully. Battery low leaves the status as is, and
				// connection or equipment errors mark it disconnected.
				StopConnect ();
                break;
            case HijackError.equimentError:
                setReceiveStatusType(ReceiveStatusType.disconnectedStatus);
                break;
        }


        // 클래스 연결이 되어있다면
        if (m_controlMain)
        {
            // ControlMain is told after the status change, so it sees the updated receive status.
            m_controlMain.BleError(error);
        }

    }

    public void setReceiveStatusType(ReceiveStatusType status)
    {
        m_emReceiveStatus = status;
        // 클래스 연결이 되어있다면
        if (m_controlMain)
		{
			m_controlMain.BleChangedStatus(m_emReceiveStatus);
        }

		// The status is also sent to the Android binding as its integer enum value.
		BluespecAndroidBinding.getInstance.setReceiveStatusType((int)status);
    }

    /////////////////////////////////////// background자동 실행
 	void OnApplicationFocus(bool focusStatus) 
	{
		// Unity calls this on focus changes. Losing focus pauses a running sensor, and regaining
		// it resumes a paused one.
		if (focusStatus) 
		{
			appEnterForeground ();
		} 
		else 
		{
			appEnterBackground ();
		}
	}
}
