/*
 * Declares shared enumerations for collider shape, target device kind, calibration progress,
 * sensor names, receive status and error kinds. The types carry no behavior, and declared order
 * sets each member's integer value, starting from zero.
 */
using UnityEngine;

public enum ColType
{
    None,
    Polygon,
    Edge,
}

public enum DeviceType                                                          // 타겟 어플 기기 타입		
{
    phone,
    pad,
    pod,
}

public enum CalibrateState
{
    start,
    count,
    continues,
    stop,
    calibrateError
}

public enum SensorNamer
{
    blueLightSensor1,
    blueLightSensor2,
}

public enum ReceiveStatusType
{
    defaultStatus,
    findingStatus,
    connectedStatus,
    calibrateStatus1,
    calibrateStatus2,
    runningStatus,
    disconnectedStatus,
    pausedStatus,
}

public enum HijackError
{
    connectionError,
    equimentError,
    batteryLow,
    turnOffBluetooth,
}
