/*
 * Wraps one Java object reached through Unity's Android bridge, with each C# method forwarding its
 * arguments to the Java method or field of the given name. A lazily created static instance holds
 * the current Activity and that Java object. The first access to getInstance performs the Java
 * lookups and configuration, and every later call reuses them. Calling OnDestroy drops the cached
 * instance so that the next access builds a fresh one.
 */
using UnityEngine;

public class BluespecAndroidBinding
{
    #region Singleton

    /// <summary>
    /// Created on the first access to getInstance and cleared only by OnDestroy.
    /// </summary>
    private static volatile BluespecAndroidBinding instance;

    #endregion

    #region Private Members

    private AndroidJavaObject playerActivityContext;
    private AndroidJavaObject bluespecBleBinding;

    private const string UNITY_SEND_MESSAGE_OBEJCT_NAME = "Panel_Main";
    /// <summary>
    /// Sent to the Java object's setEnabledWriteFileLog during construction, so the value is fixed
    /// for the life of each instance.
    /// </summary>
    private const bool ENABLED_WRITE_FILE_LOG = false;

    #endregion

    #region Public Members

    public BluespecAndroidBinding()
    {
        // Reads the running Activity from UnityPlayer.currentActivity; it is handed to the Java
        // getInstance call below.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this.playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass AjClass = new AndroidJavaClass("de.zenlelio.vis.lightprotectsolution.googleplay.bluespec.bluespecble.BluespecBleBinding");
        // The Java getInstance is called with the Activity and a null second argument; the object
        // it returns backs every other method in this class.
        this.bluespecBleBinding = AjClass.CallStatic<AndroidJavaObject>("getInstance", playerActivityContext, null);
        
        // Both settings are applied inside the constructor, so they are in place before
        // getInstance returns the object to any caller.
        this.bluespecBleBinding.Call("setUnitySendMessageObjectName", UNITY_SEND_MESSAGE_OBEJCT_NAME);
        this.bluespecBleBinding.Call("setEnabledWriteFileLog", ENABLED_WRITE_FILE_LOG);
    }

    public static BluespecAndroidBinding getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new BluespecAndroidBinding();
            }
            return instance;
        }
    }

    /// <summary>
    /// This class is not a MonoBehaviour, so Unity never calls this on its own; it clears the
    /// static reference only when code calls it explicitly.
    /// </summary>
    public void OnDestroy()
    {
        instance = null;
    }

    public void setReceiveStatusType(int _statusType)
    {
        this.bluespecBleBinding.Call("setReceiveStatusType", _statusType);
    }

    public void setSensorMode(int mode)
    {
        this.bluespecBleBinding.Call("setSensorMode", mode);
    }

    public void SensorStart(int mode)
    {
        this.bluespecBleBinding.Call("sensorStart", mode);
    }

    public bool isPowerdOn()
    {
        return this.bluespecBleBinding.Call<bool>("isPowerdOn");
    }

    public bool isSensorStart()
    {
        return this.bluespecBleBinding.Call<bool>("isSensorStart");
    }

    public bool calcSensorCheckInterval()
    {
        return this.bluespecBleBinding.Call<bool>("calcSensorCheckInterval");
    }

    /// <summary>
    /// Reads the Java field nMeasureMode directly with Get instead of calling a method.
    /// </summary>
    public int getSensorName()
    {
        return this.bluespecBleBinding.Get<int>("nMeasureMode");
    }

    public void saveSensorCheckInterval()
    {
        this.bluespecBleBinding.Call("saveSensorCheckInterval");
    }

    public void setCalibrateLED1(int mode)
    {
        this.bluespecBleBinding.Call("setCalibrateLED1", mode);
    }

    public void setCalibrateLED2(int mode)
    {
        this.bluespecBleBinding.Call("setCalibrateLED2", mode);
    }

    public void hijackStop(bool reset)
    {
        this.bluespecBleBinding.Call("hijackStop", reset);
    }

    public void stopCalibrateTimer(bool bNotiStop)
    {
        this.bluespecBleBinding.Call("stopCalibrateTimer", bNotiStop);
    }

    public void resetMedianBattery()
    {
        this.bluespecBleBinding.Call("resetMedianBattery");
    }

    public void hijackInstanceReset()
    {
        this.bluespecBleBinding.Call("hijackInstanceReset");
    }

    public bool getStateDevicebyAct()
    {
        return this.bluespecBleBinding.Call<bool>("getStateDevicebyAct");
    }

    public void setStateDevicebyAct(bool bSet)
    {
        this.bluespecBleBinding.Call("setStateDevicebyAct", bSet);
    }

    public void writeFileLog(string msg)
    {
        this.bluespecBleBinding.Call("writeFileLog", msg);
    }

    public void gotoBluetoothSettings()
    {
        this.bluespecBleBinding.Call("gotoBluetoothSettings");
    }

    public void requestEnableBluetooth()
    {
        this.bluespecBleBinding.Call("requestEnableBluetooth");
    }
    #endregion

}
