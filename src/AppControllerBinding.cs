/*
 * Gives game code one static set of sensor and calibration calls that works the same on every
 * platform. Each public method checks Application.platform: on an iPhone player it calls the
 * matching native function declared in the PINVOKE region, and on Android it forwards to the
 * BluespecAndroidBinding singleton. On any other platform, such as the editor, almost every method
 * does nothing or returns false or 0. A few methods act only on iOS, and the Bluetooth ones act
 * only on Android. The first Android call builds the Java-side binding inside getInstance, so no
 * separate setup call is needed.
 */
using UnityEngine;

public class AppControllerBinding{
    #region PINVOKE
    /// <summary>
    /// Every entry point uses the "__Internal" library name, which on iOS binds to native code
    /// linked into the app itself; on other platforms that library does not exist, which is why the
    /// public wrappers test the platform before calling these.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern int _getDeviceType();

    /// <summary>
    /// SensorNamer is passed as the enum itself; it is marshalled as its underlying integer, the
    /// same value the Android path sends with an explicit int cast.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _setSensorMode(SensorNamer sensorName);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _SensorStart(SensorNamer sensorName);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _isPoweredOn();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern int _getSensorName();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _saveSensorCheckInterval();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _isSensorStart();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _setCalibrateLED1(SensorNamer sensorName);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _setCalibrateLED2(SensorNamer sensorName);

    /// <summary>
    /// _hijackStop and the capitalised _HijackStop further down are separate native symbols that
    /// differ only in case: this one takes a reset flag and returns nothing, the other returns a
    /// bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _hijackStop(bool reset);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _devModeOn(bool modeOn);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _logTest();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _logTest2(int mCase);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _stopCalibrateTimer(bool bNotiStop);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _resetMedianBattery();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _hijackInstanceReset();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _calcSensorCheckInterval();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _setStateDevicebyAct(bool bSet);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _getStateDevicebyAct();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _HijackStop();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _openSettingApp();

    #endregion

    #region Public Method
    /// <summary>
    /// Has no platform branch: it calls the __Internal entry point directly, with no Android path
    /// and no fallback value.
    /// </summary>
    public static int getDeviceType()
    {
        return _getDeviceType();
    }

    /// <summary>
    /// On Android the enum is cast to int because the Java-side method takes an int; on other
    /// platforms the call is dropped.
    /// </summary>
    public static void setSensorMode(SensorNamer sensorName) 
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            _setSensorMode(sensorName);
        } else if (Application.platform == RuntimePlatform.Android) 
        {
            BluespecAndroidBinding.getInstance.setSensorMode((int)sensorName);
        }
    }

    /// <summary>
    /// Same dispatch as setSensorMode; the Android path reaches the Java method sensorStart through
    /// BluespecAndroidBinding.SensorStart.
    /// </summary>
    public static void SensorStart(SensorNamer sensorName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _SensorStart(sensorName);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.SensorStart((int)sensorName);
        }
    }
    
    /// <summary>
    /// Outside iOS and Android this reports false, so in the editor the device always reads as not
    /// powered on.
    /// </summary>
    public static bool isPoweredOn()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _isPoweredOn();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return BluespecAndroidBinding.getInstance.isPowerdOn();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the sensor identifier as a raw int; on Android it is read from a Java field, not a
    /// method. Unsupported platforms return 0, which a caller cannot tell apart from a real value
    /// of 0.
    /// </summary>
    public static int getSensorName()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getSensorName();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return BluespecAndroidBinding.getInstance.getSensorName();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Saves the check interval on the native side; the companion calcSensorCheckInterval returns a
    /// bool, and both do nothing outside iOS and Android.
    /// </summary>
    public static void saveSensorCheckInterval()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _saveSensorCheckInterval();
        } else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.saveSensorCheckInterval();
        }
    }

    public static bool isSensorStart()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _isSensorStart();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return BluespecAndroidBinding.getInstance.isSensorStart();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// LED1 and LED2 calibration go to separate native and Java entry points but share the same
    /// dispatch and the same int cast on Android.
    /// </summary>
    public static void setCalibrateLED1(SensorNamer sensorName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _setCalibrateLED1(sensorName);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.setCalibrateLED1((int)sensorName);
        }
    }

    public static void setCalibrateLED2(SensorNamer sensorName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _setCalibrateLED2(sensorName);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.setCalibrateLED2((int)sensorName);
        }
    }

    /// <summary>
    /// The reset flag is passed unchanged to either platform.
    /// </summary>
    public static void hijackStop(bool reset)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _hijackStop(reset);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.hijackStop(reset);
        }
    }

    /// <summary>
    /// devModeOn, logTest and logTest2 act only on iOS; on Android and elsewhere the call is
    /// silently ignored.
    /// </summary>
    public static void devModeOn(bool modeOn)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _devModeOn(modeOn);
        }
    }

    public static void logTest()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _logTest();
        }
    }

    public static void logTest2(int mCase)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _logTest2(mCase);
        }
    }


    

    /// <summary>
    /// bNotiStop is forwarded as-is to both platforms.
    /// </summary>
    public static void stopCalibrateTimer(bool bNotiStop)
    {
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _stopCalibrateTimer(bNotiStop);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.stopCalibrateTimer(bNotiStop);
        }
    }

    public static void resetMedianBattery()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _resetMedianBattery();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.resetMedianBattery();
        }
    }

    /// <summary>
    /// Takes no arguments and returns nothing, so callers get no sign of whether a reset happened
    /// on either platform.
    /// </summary>
    public static void hijackInstanceReset()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _hijackInstanceReset();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.hijackInstanceReset();
        }
    }

    /// <summary>
    /// Platforms other than iOS and Android return false.
    /// </summary>
    public static bool calcSensorCheckInterval()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _calcSensorCheckInterval();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return BluespecAndroidBinding.getInstance.calcSensorCheckInterval();
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// The native and Java setters return nothing, so this method returns false on every platform
    /// after forwarding bSet; the result never reflects the new state.
    /// </summary>
    public static bool setStateDevicebyAct(bool bSet)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _setStateDevicebyAct(bSet);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.setStateDevicebyAct(bSet);
        }
        return false;
    }
    

    /// <summary>
    /// Read back the value set through setStateDevicebyAct here; outside iOS and Android it is
    /// always false.
    /// </summary>
    public static bool getStateDevicebyAct()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _getStateDevicebyAct();
        } else if (Application.platform == RuntimePlatform.Android)
        {
            return BluespecAndroidBinding.getInstance.getStateDevicebyAct();
        }
        return false;
    }

    /// <summary>
    /// HijackStop and openSettingApp do work only on iOS; the Android branch and the fallback both
    /// return false without making any call.
    /// </summary>
    public static bool HijackStop()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _HijackStop();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return false;
        }
        return false;
    }

    public static bool openSettingApp()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _openSettingApp();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return false;
        }
        return false;
    }

    #endregion

	#region Bluetooth
	/// <summary>
	/// The Bluetooth helpers act only on Android; on iOS and elsewhere they do nothing and give no
	/// feedback.
	/// </summary>
	public static void gotoBluetoothSettings()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.gotoBluetoothSettings();
        }
    }

    public static void requestEnableBluetooth()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            BluespecAndroidBinding.getInstance.requestEnableBluetooth();
        }
    }
#endregion
}
