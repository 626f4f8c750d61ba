// Stand-in for the Android side: the Unity player's activity, and the BLE plugin with the light
// sensor behind it. The plugin answers from its own state and prints one line for every call it
// receives; it sends no readings by itself.
using UnityEngine;

public class UnityPlayer
{
	/// <summary>
	/// A placeholder for the Android activity.
	/// </summary>
	public static object currentActivity = new object();

	/// <summary>
	/// Hands a plugin's message to a game object, as the Android player does.
	/// </summary>
	public static void UnitySendMessage(string objectName, string methodName, string message)
	{
		GameObject go = GameObject.Find(objectName);
		if (go)
		{
			go.SendMessage(methodName, message);
		}
	}
}

public class BluespecBleBinding
{
	internal static BluespecBleBinding s_instance;

	public int nMeasureMode = 0;
	protected bool m_bPoweredOn = true;
	protected bool m_bSensorStarted = false;
	protected bool m_bStateDevicebyAct = false;
	protected string m_strMessageObject;

	#region Plugin

	public static BluespecBleBinding getInstance(object activity, object listener)
	{
		Print("getInstance");
		return instance;
	}

	public void setUnitySendMessageObjectName(string name)
	{
		Print("setUnitySendMessageObjectName", name);
		m_strMessageObject = name;
	}

	public void setEnabledWriteFileLog(bool bEnabled)
	{
		Print("setEnabledWriteFileLog", bEnabled);
	}

	public void writeFileLog(string msg)
	{
		Print("writeFileLog", msg);
	}

	public void setReceiveStatusType(int statusType)
	{
		Print("setReceiveStatusType", statusType);
	}

	public void setSensorMode(int mode)
	{
		Print("setSensorMode", mode);
		nMeasureMode = mode;
	}

	public void sensorStart(int mode)
	{
		Print("sensorStart", mode);
		m_bSensorStarted = true;
	}

	public void hijackStop(bool reset)
	{
		Print("hijackStop", reset);
		m_bSensorStarted = false;
	}

	public bool isSensorStart()
	{
		return Print("isSensorStart", null, m_bSensorStarted);
	}

	public bool isPowerdOn()
	{
		return Print("isPowerdOn", null, m_bPoweredOn);
	}

	public void setCalibrateLED1(int mode)
	{
		Print("setCalibrateLED1", mode);
	}

	public void stopCalibrateTimer(bool bNotiStop)
	{
		Print("stopCalibrateTimer", bNotiStop);
	}

	public void resetMedianBattery()
	{
		Print("resetMedianBattery");
	}

	public void hijackInstanceReset()
	{
		Print("hijackInstanceReset");
	}

	public void setStateDevicebyAct(bool bSet)
	{
		Print("setStateDevicebyAct", bSet);
		m_bStateDevicebyAct = bSet;
	}

	public bool getStateDevicebyAct()
	{
		return Print("getStateDevicebyAct", null, m_bStateDevicebyAct);
	}

	public void gotoBluetoothSettings()
	{
		Print("gotoBluetoothSettings");
	}

	/// <summary>
	/// The user accepts the phone's dialog: Bluetooth comes on.
	/// </summary>
	public void requestEnableBluetooth()
	{
		Print("requestEnableBluetooth");
		SetPower(true);
	}

	#endregion

	#region Phone

	public static BluespecBleBinding instance
	{
		get { return s_instance ?? (s_instance = new BluespecBleBinding()); }
	}

	/// <summary>
	/// The phone's Bluetooth switched; like a power switch, the plugin tells the message object.
	/// </summary>
	public void SetPower(bool bOn)
	{
		m_bPoweredOn = bOn;
		UnityPlayer.UnitySendMessage(m_strMessageObject, bOn ? "hardwarePoweredOn" : "hardwarePoweredOff", string.Empty);
	}

	private static bool Print(string call, object arg = null, bool? answer = null)
	{
		Debug.Log("[BLE] " + call + "(" + arg + ")" + (answer.HasValue ? " -> " + answer : string.Empty));
		return answer.GetValueOrDefault();
	}

	#endregion
}
