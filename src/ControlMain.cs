using UnityEngine;

/// <summary>
/// Owns the single active scene and the single active popup. Every show, hide and switch goes
/// through here so that Begin/End and Pause/Resume calls stay paired.
/// </summary>
public class ControlMain : MonoBehaviour
{
	public enum _emSceneList
	{
		_None,
		_SearchingScreen,
		_Instructions,
		_LightTransmission,
	};

	public enum _emPopupList
	{
		_None,
		_DeviceConnected,
		_DeviceDisconnected,
		_ChargeDevice,
		_TurnOnLPSD,
		_ActivateBluetooth,
		_SettingMenu,
		_ChooseLanguage,
	};

	// Scene Objects
	public GameObject OBJ_SearchingScreen;
	public GameObject OBJ_Instructions;
	public GameObject OBJ_LightTransmission;
	public LightTransmissionResult m_controlLightTransmission = null;

	// Popup Objects
	public GameObject OBJ_PopupDeviceConnected;
	public GameObject OBJ_PopupDeviceDisconnected;
	public GameObject OBJ_PopupChargeDevie;
	public GameObject OBJ_PopupTurnOnLPSD;
	public GameObject OBJ_PopupActivateBluetooth;
	public GameObject OBJ_PopupSettingMenu;
	public GameObject OBJ_PopupChooseLanguage;

	// Top UI
	public TopMenuUI UI_TopMenu = null;

	/// <summary>
	/// _None means nothing is active. Both switch paths skip the Begin/End calls for it, and the
	/// lookup methods return null for it.
	/// </summary>
	protected _emSceneList m_emCurrentScene = _emSceneList._None;
	protected _emPopupList m_emCurrentPopup = _emPopupList._None;

	#region Monobehaviors

	/// <summary>
	/// Registers in Awake so other objects can reach this controller through the singleton from
	/// their own Start.
	/// </summary>
	void Awake()
	{
		// Singleton Init(Control Main)
		Singleton_Settings.getInstance.SetControlMain(this);

		m_emCurrentScene = _emSceneList._None;
		m_emCurrentPopup = _emPopupList._None;
	}

	void Start ()
	{
		// Start with SearchingScreen scene
		SceneChange(_emSceneList._SearchingScreen);
	}

	#endregion
	
	#region Public Methods - Scene

	/// <summary>
	/// Scene change
	/// </summary>
	/// <param name="emSceneName">Scene name</param>
	public void SceneChange(_emSceneList emSceneName)
	{
		// Asking for the current scene again does nothing, so BeginScene is never re-run on a
		// scene that is already up.
		if(m_emCurrentScene == emSceneName)
		{
			return;
		}

		Debug.Log("[Scene Change] : " + emSceneName.ToString());

		// Old scene end
		if(m_emCurrentScene != _emSceneList._None)
		{
			// EndScene runs while the object is still active, so the scene can stop its own
			// coroutines before it is disabled.
			GetISceneCommon(m_emCurrentScene).EndScene();
			GetSceneObject(m_emCurrentScene).SetActive(false);
			m_emCurrentScene = _emSceneList._None;
		}
		if(m_emCurrentPopup != _emPopupList._None)
		{
			// Passes false so the popup closes without resuming. The scene is already _None here,
			// and the top UI is set for the new scene just below.
			AllHidePopup(false);
		}

		// UI change by scene
		SetTopUI(emSceneName);

		// New scene begin
		m_emCurrentScene = emSceneName;
		if(m_emCurrentScene != _emSceneList._None)
		{
			// Activates before BeginScene, because Unity cannot start coroutines on an inactive
			// object.
			GetSceneObject(m_emCurrentScene).SetActive(true);
			GetISceneCommon(m_emCurrentScene).BeginScene();
		}
	}

	/// <summary>
	/// Scene restore on popup close
	/// </summary>
	public void RestoreScene()
	{
		Debug.Log("[Restore Scene] : " + m_emCurrentScene.ToString());

		// UI change by scene
		SetTopUI(m_emCurrentScene);

		// Scene resume
		if(m_emCurrentScene != _emSceneList._None)
		{
			// Pairs with the PauseScene that ShowPopup called when the first popup opened.
			GetISceneCommon(m_emCurrentScene).ResumeScene();
		}
	}

	#endregion

	#region Private Methods - Scene

	/// <summary>
	/// Change top UI by scene
	/// </summary>
	/// <param name="emSceneName">Scene name</param>
	public void SetTopUI(_emSceneList emSceneName)
	{
		// Clears every top button first, so only the ones listed for the scene remain visible.
		UI_TopMenu.AllHide();

		switch (emSceneName)
		{
		case _emSceneList._SearchingScreen:
			UI_TopMenu.ShowZenlelioLogo();
			break;
		case _emSceneList._Instructions:
			UI_TopMenu.ShowZenlelioLogo();
			UI_TopMenu.ShowBlackCloseButton();
			break;
		case _emSceneList._LightTransmission:
			UI_TopMenu.ShowZenlelioLogo();
			UI_TopMenu.ShowBurgerButton();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Get Scene controller
	/// </summary>
	/// <param name="emSceneName">Scene name</param>
	/// <returns>Scene controller</returns>
	public ISceneCommon GetISceneCommon(_emSceneList emSceneName)
	{
		switch(emSceneName)
		{
		case _emSceneList._SearchingScreen:
			return OBJ_SearchingScreen.GetComponent<ISceneCommon>();
		case _emSceneList._Instructions:
			return OBJ_Instructions.GetComponent<ISceneCommon>();
		case _emSceneList._LightTransmission:
			return OBJ_LightTransmission.GetComponent<ISceneCommon>();
		}
		return null;
	}

	/// <summary>
	/// Get Scene root object
	/// </summary>
	/// <param name="emSceneName">Scene name</param>
	/// <returns>Game Object</returns>
	public GameObject GetSceneObject(_emSceneList emSceneName)
	{
		switch (emSceneName)
		{
		case _emSceneList._SearchingScreen:
			return OBJ_SearchingScreen;
		case _emSceneList._Instructions:
			return OBJ_Instructions;
		case _emSceneList._LightTransmission:
			return OBJ_LightTransmission;
		}
		return null;
	}

	#endregion

	#region Public Methods - Popup

	/// <summary>
	/// Show popup
	/// </summary>
	/// <param name="emPopupName">Popup name</param>
	public void ShowPopup(_emPopupList emPopupName)
	{
		if(m_emCurrentPopup == emPopupName)
		{
			return;
		}

		Debug.Log("[Show Popup] : " + emPopupName.ToString());

		// Pause scene
		if(m_emCurrentScene != _emSceneList._None)
		{
			// Pauses only when going from no popup to a popup. Swapping one popup for another does
			// not pause the scene a second time.
			if(m_emCurrentPopup == _emPopupList._None && emPopupName != _emPopupList._None)
			{
				GetISceneCommon(m_emCurrentScene).PauseScene();
			}
		}

		// Popup hide
		if(m_emCurrentPopup != _emPopupList._None)
		{
			// The old popup ends before the new one begins, so at most one popup animation runs at
			// a time.
			GetIPopupCommon(m_emCurrentPopup).EndPopup();
			GetPopupObject(m_emCurrentPopup).SetActive(false);
		}

		// UI change by popup
		SetTopUI(emPopupName);

		// New popup show
		m_emCurrentPopup = emPopupName;
		if(m_emCurrentPopup != _emPopupList._None)
		{
			GetPopupObject(m_emCurrentPopup).SetActive(true);
			GetIPopupCommon(m_emCurrentPopup).BeginPopup();
		}
	}
	
	/// <summary>
	/// Popup all hide
	/// </summary>
	public void AllHidePopup(bool bRestoreScene = true)
	{
		// Routes through ShowPopup with _None, which ends and hides the current popup and clears
		// the top UI. It returns at once if no popup is open.
		ShowPopup(_emPopupList._None);
		if(bRestoreScene == true)
		{
			// Restore scene
			RestoreScene();
		}
	}

	#endregion

	#region Private Methods - Popup

	/// <summary>
	/// Change top UI by popup
	/// </summary>
	/// <param name="emPopupName">Popup name</param>
	public void SetTopUI(_emPopupList emPopupName)
	{
		UI_TopMenu.AllHide();

		switch (emPopupName)
		{
		case _emPopupList._DeviceConnected:
			UI_TopMenu.ShowZenlelioLogo();
			break;
		case _emPopupList._DeviceDisconnected:
		case _emPopupList._ChargeDevice:
		case _emPopupList._TurnOnLPSD:
		case _emPopupList._ActivateBluetooth:
			UI_TopMenu.ShowZenlelioLogo();
			UI_TopMenu.ShowBlackCloseButton();
			break;
		case _emPopupList._SettingMenu:
			UI_TopMenu.ShowWhiteCloseButton();
			break;
		case _emPopupList._ChooseLanguage:
			UI_TopMenu.ShowBackButton();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Get Popup controller
	/// </summary>
	/// <param name="emPopupName">Popup name</param>
	/// <returns>Popup controller</returns>
	public IPopupCommon GetIPopupCommon(_emPopupList emPopupName)
	{
		switch (emPopupName)
		{
		case _emPopupList._DeviceConnected:
			return OBJ_PopupDeviceConnected.GetComponent<IPopupCommon>();
		case _emPopupList._DeviceDisconnected:
			return OBJ_PopupDeviceDisconnected.GetComponent<IPopupCommon>();
		case _emPopupList._ChargeDevice:
			return OBJ_PopupChargeDevie.GetComponent<IPopupCommon>();
		case _emPopupList._TurnOnLPSD:
			return OBJ_PopupTurnOnLPSD.GetComponent<IPopupCommon>();
		case _emPopupList._ActivateBluetooth:
			return OBJ_PopupActivateBluetooth.GetComponent<IPopupCommon>();
		case _emPopupList._SettingMenu:
			return OBJ_PopupSettingMenu.GetComponent<IPopupCommon>();
		case _emPopupList._ChooseLanguage:
			return OBJ_PopupChooseLanguage.GetComponent<IPopupCommon>();
		default:
			return null;
		}
	}

	/// <summary>
	/// Get Popup root object
	/// </summary>
	/// <param name="emPopupName">Popup name</param>
	/// <returns>Game Object</returns>
	public GameObject GetPopupObject(_emPopupList emPopupName)
	{
		switch (emPopupName)
		{
		case _emPopupList._DeviceConnected:
			return OBJ_PopupDeviceConnected;
		case _emPopupList._DeviceDisconnected:
			return OBJ_PopupDeviceDisconnected;
		case _emPopupList._ChargeDevice:
			return OBJ_PopupChargeDevie;
		case _emPopupList._TurnOnLPSD:
			return OBJ_PopupTurnOnLPSD;
		case _emPopupList._ActivateBluetooth:
			return OBJ_PopupActivateBluetooth;
		case _emPopupList._SettingMenu:
			return OBJ_PopupSettingMenu;
		case _emPopupList._ChooseLanguage:
			return OBJ_PopupChooseLanguage;
		default:
			return null;
		}
	}

	#endregion

	#region Button Events

	/// <summary>
	/// Moves to the Bluetooth settings menu of the smartphone
	/// </summary>
	public void OnClickedGotoBluetoothSettings()
	{
		AppControllerBinding.gotoBluetoothSettings();
	}

	/// <summary>
	/// Move the Bluetooth activation page of the smartphone
	/// </summary>
	public void OnClickedTurnOnBluetooth()
	{
		AppControllerBinding.requestEnableBluetooth();
	}

	/// <summary>
	/// Clicked top menu close button
	/// </summary>
	public void OnClickedTopClose()
	{
		// The setting menu and charge popups close back to the current scene. Other popups return
		// to the searching screen unless that screen is already active.
		if (m_emCurrentPopup == _emPopupList._SettingMenu || m_emCurrentPopup == _emPopupList._ChargeDevice)
		{
			// Setting menu or Charge device popup
			AllHidePopup();
		}
		else if(m_emCurrentPopup != _emPopupList._None)
		{
			if(m_emCurrentScene == _emSceneList._SearchingScreen)
			{
				// Popup on searching screen
				AllHidePopup();
			}
			else
			{
				// SearchingScreen scene open
				SceneChange(_emSceneList._SearchingScreen);
			}
		}
		else if(m_emCurrentScene == _emSceneList._Instructions)
		{
			// Back to searching screen on instructions screen
			SceneChange(_emSceneList._SearchingScreen);
		}
	}

	/// <summary>
	/// Clicked top menu setting button
	/// </summary>
	public void OnClickedTopBurger()
	{
		if(m_emCurrentScene == _emSceneList._LightTransmission)
		{
			// Setting menu popup open on light transmission screen
			ShowPopup(_emPopupList._SettingMenu);
		}
	}

	/// <summary>
	/// Clicked top menu back button
	/// </summary>
	public void OnClickedTopBack()
	{
		if(m_emCurrentPopup == _emPopupList._ChooseLanguage)
		{
			// Back to setting menu popup
			ShowPopup(_emPopupList._SettingMenu);
		}
	}

	/// <summary>
	/// Move Instructions scene
	/// </summary>
	public void OnClickedGoToInstructions()
	{
		SceneChange(_emSceneList._Instructions);
	}

	#endregion

	#region Device Events

	/// <summary>
	/// Changed status event from device
	/// </summary>
	/// <param name="emStatus">Device status</param>
	public void BleChangedStatus(ReceiveStatusType emStatus)
	{
		Debug.Log("[ControlMain] Changed Status : " + emStatus.ToString());

		switch (emStatus)
		{
			case ReceiveStatusType.defaultStatus:
				// The default status keeps the user on the instructions screen; only other scenes
				// fall back to searching.
				if(m_emCurrentScene != _emSceneList._SearchingScreen && m_emCurrentScene != _emSceneList._Instructions)
				{
					SceneChange(_emSceneList._SearchingScreen);
				}
				break;
			case ReceiveStatusType.findingStatus:
				if(m_emCurrentScene != _emSceneList._SearchingScreen)
				{
					SceneChange(_emSceneList._SearchingScreen);
				}
				break;
			case ReceiveStatusType.connectedStatus:
				// Showing the connected popup again would restart its reveal animation and reset
				// the percentage text.
				if(m_emCurrentPopup != _emPopupList._DeviceConnected)
				{
					ShowPopup(_emPopupList._DeviceConnected);
				}
				break;
			case ReceiveStatusType.calibrateStatus1:
				break;
			case ReceiveStatusType.calibrateStatus2:
				break;
			case ReceiveStatusType.runningStatus:
				// On the light transmission scene, a running status clears any open popup and
				// resumes the scene.
				if(m_emCurrentScene != _emSceneList._LightTransmission)
				{
					SceneChange(_emSceneList._LightTransmission);
				}
				else if(m_emCurrentPopup != _emPopupList._None)
				{
					AllHidePopup(true);
				}
				break;
			case ReceiveStatusType.disconnectedStatus:
				// Device disconnected or turn on BLE
				if(m_emCurrentPopup != _emPopupList._DeviceDisconnected && m_emCurrentPopup != _emPopupList._ActivateBluetooth)
				{
					ShowPopup(_emPopupList._DeviceDisconnected);
				}
				break;
			case ReceiveStatusType.pausedStatus:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Changed calibration couont event from device
	/// </summary>
	/// <param name="nPercent">Calibration count(%)</param>
	public void BleCalibrationCount(int nPercent)
	{
		// Calibration progress is shown only while the connected popup is up. Events at other
		// times are dropped.
		if(m_emCurrentPopup == _emPopupList._DeviceConnected)
		{
			IPopupCommon pc = GetIPopupCommon(_emPopupList._DeviceConnected);
			// SetValue on that popup parses this string back with int.Parse, so it must stay a
			// plain integer.
			pc.SetValue(nPercent.ToString());
		}
	}

	/// <summary>
	/// Changed sensor value event from device
	/// </summary>
	/// <param name="fValue">Sensor value(mW)</param>
	public void BleSensorValue(float fValue)
	{
		if(m_emCurrentScene == _emSceneList._LightTransmission)
		{
			if(m_controlLightTransmission)
			{
				m_controlLightTransmission.UpdateSensorValue(fValue);
			}
		}
	}

	/// <summary>
	/// Error from device
	/// </summary>
	/// <param name="error">Error code</param>
	public void BleError(HijackError error)
	{
		switch (error)
		{
			case HijackError.connectionError:
				if(AppControllerBinding.isSensorStart() == false)
				{
					ShowPopup(_emPopupList._DeviceDisconnected);
				}
				else
				{
					ShowPopup(_emPopupList._DeviceDisconnected);
				}
				break;
			case HijackError.equimentError:
				// The Bluetooth popup takes priority over the turn-on-device popup.
				if(m_emCurrentPopup != _emPopupList._ActivateBluetooth)
				{
					ShowPopup(_emPopupList._TurnOnLPSD);
				}
				break;
			case HijackError.batteryLow:
				ShowPopup(_emPopupList._ChargeDevice);
				break;
			case HijackError.turnOffBluetooth:
				ShowPopup(_emPopupList._ActivateBluetooth);
				break;
			default:
				break;
		}
	}
	
	#endregion
}
