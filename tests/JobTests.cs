/*
 * Drives the app end to end through scripted command lines, one test per job. The constructor
 * redirects console output into a buffer, resets the player loop and both singletons, registers
 * the scenes and loads Intro. xUnit builds a fresh instance for each test, so every test starts
 * from that state. Run passes each line to Program.Execute in order, and the tests then read back
 * object activity, texts, sprites, binding state and logged lines. CONNECT and MEASURE_30 are
 * shared scripts that bring the app to full initialisation and then to a steady reading of 30.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, typed into the example as a user would, on its own scenes.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Receives everything written to Console once the constructor redirects it; Printed reads it
	/// and empties it.
	/// </summary>
	protected StringWriter m_output = new StringWriter();

	public JobTests()
	{
		// Console.SetOut is process-wide, which is why the assembly turns off parallel test runs.
		Console.SetOut(m_output);
		PlayerLoop.Reset();
		// Both singletons are dropped before each test so it does not start on state left by an
		// earlier one; Job12 relies on getInstance still returning an instance after OnDestroy.
		Singleton_Settings.getInstance.OnDestroy();
		BluespecAndroidBinding.getInstance.OnDestroy();
		Scenes.Register();
		SceneManager.LoadScene("Intro");
	}

	#region Helpers

	/// <summary>
	/// Brings the app from Intro to full initialisation: after the 3 s wait the device attaches,
	/// calibration steps 1 and 2 pass and count step 3 reports 100. Job03 expects 100% and a
	/// collapsed HidePanel once the final 1.3 s wait has run.
	/// </summary>
	protected static readonly string[] CONNECT =
	{
		"wait 3", "Panel_Main hardwareAttached", "Panel_Main hijackEquipmentCheckSuccess",
		"Panel_Main checkCalibration3 1", "Panel_Main checkCalibration3 2",
		"Panel_Main calibrateStateWithCountNum 3/100", "wait 1.3",
	};
	/// <summary>
	/// Opens the result scene, then feeds two readings of 100 and two of 30. Job04 shows that a
	/// steady 30 is displayed as 70%.
	/// </summary>
	protected static readonly string[] MEASURE_30 =
	{
		"Panel_Main hijackEquipmentCheckSuccess", "Panel_Main blueLightValue 100", "Panel_Main blueLightValue 100",
		"Panel_Main blueLightValue 30", "Panel_Main blueLightValue 30", "wait 1",
	};

	/// <summary>
	/// Lines run in array order, and a line that throws stops the rest.
	/// </summary>
	protected void Run(params string[] lines)
	{
		Array.ForEach(lines, Program.Execute);
	}

	/// <summary>
	/// What the run printed since the last call.
	/// </summary>
	protected string Printed()
	{
		// Clearing the builder after reading means each call returns only the output written since
		// the previous call; a bare call just discards older output.
		string printed = m_output.ToString();
		m_output.GetStringBuilder().Clear();
		return printed;
	}

	protected static bool Active(string name)
	{
		// GameObject.Find only returns active objects, and a Unity object converts to false when
		// it is null, so this is false for both missing and inactive objects.
		return GameObject.Find(name);
	}

	protected static string Text(string name)
	{
		// Throws if the object is missing or inactive, since Find then returns null.
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static string SpriteOf(string name)
	{
		// Compares sprite names rather than instances; a missing sprite throws.
		return GameObject.Find(name).GetComponent<Image>().sprite.name;
	}

	#endregion

	[Fact]
	public void Job01_IntroLoadsMainOnTimeOrTapAndMainOpensTheSearchingScreen()
	{
		// Intro hands over between 1.9 s and 2.1 s. Main then shows the searching screen and the
		// logo, but not the black close button.
		Run("wait 1.9");
		Assert.True(Active("Intro"));
		Run("wait 0.2");
		Assert.False(Active("Intro"));
		Assert.True(Active("Scene_SearchingScreen"));
		Assert.True(Active("Logo"));
		Assert.False(Active("Button_BlackClose"));

		// Reloading Intro checks the tap path: the click command reaches Main without waiting for
		// the timer.
		SceneManager.LoadScene("Intro");
		Run("Intro OnClickedGoToMain");
		Assert.True(Active("Panel_Main"));
	}

	[Fact]
	public void Job02_SearchingTurnsTheRadarStepsTheCirclesAndStartsTheSensorAfterHalfASecond()
	{
		// The handover comes at about 2 s, so 2.4 s is still under half a second of searching and
		// 2.7 s is past it. The sensor start must therefore appear only in the second batch of
		// output.
		Run("wait 2.4");
		Assert.DoesNotContain("sensorStart", Printed());
		Run("wait 0.3");
		string printed = Printed();
		Assert.Contains("[BLE] setReceiveStatusType(1)", printed);
		Assert.Contains("[BLE] sensorStart(0)", printed);
		// After about 0.7 s of searching only the first circle is shown, and the radar has turned
		// away from zero.
		Assert.True(Active("Circle_1"));
		Assert.False(Active("Circle_2"));
		Assert.NotEqual(0f, GameObject.Find("Radar").transform.eulerAngles.z);
	}

	[Fact]
	public void Job03_CalibrationRevealsTheConnectedPopupCountsToHundredThenOpensTheResult()
	{
		// The attach alone shows 20%. CONNECT then repeats the wait and the attach before the
		// calibration steps and ends at 100%.
		Run("wait 3", "Panel_Main hardwareAttached");
		Assert.Equal("Initializing... 20%", Text("Text_Initializing"));
		Run(CONNECT);
		Assert.Equal("Initializing... 100%", Text("Text_Initializing"));
		Assert.True(((RectTransform)GameObject.Find("HidePanel").transform).rect.width <= 0f);
		Assert.Contains("SetValue - 30", Printed());

		// The check-success message now moves on to the result scene and closes the connected
		// popup.
		Run("Panel_Main hijackEquipmentCheckSuccess");
		Assert.True(Active("Scene_LightTransmission"));
		Assert.False(Active("Popup_DeviceConnected"));

		Run("Panel_Main calibrateStateWithCountNum 4/0");
		// Singleline mode lets .* cross line breaks, so hijackStop(True) must be printed before
		// sensorStart(0).
		Assert.Matches("(?s)hijackStop\\(True\\).*sensorStart\\(0\\)", Printed());
	}

	[Fact]
	public void Job04_ReadingsShowProtectionGradeBlinkingAndSwitchTheIdleDeviceOff()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		Assert.Equal("70%", Text("Text_Value"));
		Assert.Equal("High", Text("Text_Grade"));
		Assert.True(Active("Text_ResultTitle"));
		// Kept so that the blink flags can be read after later readings change the value.
		LightTransmissionResult result = GameObject.Find("Scene_LightTransmission").GetComponent<LightTransmissionResult>();
		Assert.False(result.m_valueColorBlinking.isBlinking);

		// A reading of 90 shows as 10% and starts both the value and the graph blinking; at 70%
		// neither blinks.
		Run("Panel_Main blueLightValue 90", "Panel_Main blueLightValue 90", "wait 1");
		Assert.Equal("10%", Text("Text_Value"));
		Assert.True(result.m_valueColorBlinking.isBlinking);
		Assert.True(result.m_graphColorBlinking.isBlinking);

		// Readings of 100 held for 179 s leave the device on, and two more seconds switch it off,
		// so the switch-off falls between 179 s and 181 s. A reading of 50 then switches it back
		// on.
		Run("Panel_Main blueLightValue 100", "Panel_Main blueLightValue 100", "wait 179");
		Assert.True(AppControllerBinding.getStateDevicebyAct());
		Run("wait 2");
		Assert.False(AppControllerBinding.getStateDevicebyAct());
		Run("Panel_Main blueLightValue 50", "Panel_Main blueLightValue 50", "wait 1");
		Assert.True(AppControllerBinding.getStateDevicebyAct());

		// The sensor's readings carry a decimal point, whatever the phone's language.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture uses a comma as its decimal separator, yet "30.4" must still parse as
		// 30.4. The result, 100 - 30.4 = 69.6, is shown rounded as 70%.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Run("Panel_Main blueLightValue 30.4", "Panel_Main blueLightValue 30.4", "wait 1");
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("70%", Text("Text_Value"));
	}

	[Fact]
	public void Job05_LockStoresIntoTheHistoryUntilFullThenLocksAndResetClears()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		// After three presses the label still reads Lock, Arc_4 holds 70 × 3.6 = 252 degrees and
		// Reset becomes usable.
		Run("Scene_LightTransmission OnClickedLockUnlock", "Scene_LightTransmission OnClickedLockUnlock", "Scene_LightTransmission OnClickedLockUnlock");
		Assert.Equal("Lock", Text("Text_LockUnlock"));
		Assert.Equal(252f, GameObject.Find("Arc_4").GetComponent<Shaper2D>().arcDegrees, 2);
		Assert.True(GameObject.Find("Button_Reset").GetComponent<Button>().interactable);
		// The next press switches the label to Unlock.
		Run("Scene_LightTransmission OnClickedLockUnlock", "wait 0.1");
		Assert.Equal("Unlock", Text("Text_LockUnlock"));

		// Reset returns the label to Lock, leaves Arc_1 shown, hides Arc_2 and disables itself
		// again.
		Run("Scene_LightTransmission OnClickedReset", "wait 0.1");
		Assert.Equal("Lock", Text("Text_LockUnlock"));
		Assert.False(Active("Arc_2"));
		Assert.True(Active("Arc_1"));
		Assert.False(GameObject.Find("Button_Reset").GetComponent<Button>().interactable);
	}

	[Fact]
	public void Job06_BatteryShowsLevelAndPercentWarnsAfterThreeLowReadingsAndIconFollowsTheSensor()
	{
		// The second number selects the level sprite, and the first is shown as the percent text.
		Run("wait 3", "Panel_Main hardwareAttached", "Panel_Main sendBatteryValue 57/2");
		Assert.Equal("battery_2", SpriteOf("Battery_Level"));
		Assert.Equal("57 %", Text("Battery_Text"));
		Assert.Equal("ble_connected", SpriteOf("BLE_State"));

		// Two low readings at level 1 are not enough to warn; the third opens the charge popup.
		Run("Panel_Main sendBatteryValue 10/1", "Panel_Main sendBatteryValue 9/1");
		Assert.False(Active("Popup_ChargeDevice"));
		Run("Panel_Main sendBatteryValue 8/1");
		Assert.True(Active("Popup_ChargeDevice"));

		Run("Panel_Main hardwareDetached 0");
		Assert.Equal("ble_disconnected", SpriteOf("BLE_State"));
	}

	[Fact]
	public void Job07_DetachShowsTheErrorPopupsAndCloseSearchesAgain()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		// Argument 0 leads to the disconnected popup, and after 1.2 s its HidePanel_2 has shrunk
		// to zero width. Argument 1, used below, opens the LPSD popup instead.
		Run("Panel_Main hardwareDetached 0", "wait 1.2");
		Assert.True(Active("Popup_DeviceDisconnected"));
		Assert.True(((RectTransform)GameObject.Find("HidePanel_2").transform).rect.width <= 0f);

		Run("Panel_Main OnClickedTopClose");
		Assert.True(Active("Scene_SearchingScreen"));
		// Discards the output from before the close, so only the 0.6 s wait is checked for a new
		// sensor start.
		Printed();
		Run("wait 0.6");
		Assert.Contains("[BLE] sensorStart(0)", Printed());

		Run("Panel_Main hardwareDetached 1");
		Assert.True(Active("Popup_TurnOnLPSD"));
	}

	[Fact]
	public void Job08_BluetoothOffAsksToTurnItOnAndTheAppConnectsAgainAfterClose()
	{
		// With Bluetooth off the prompt appears and the sensor is not started.
		Run("wait 3", "bluetooth off");
		Assert.True(Active("Popup_ActivateBluetooth"));
		Assert.False(AppControllerBinding.isSensorStart());

		Run("Panel_Main OnClickedTurnOnBluetooth", "Panel_Main OnClickedGotoBluetoothSettings");
		Assert.True(AppControllerBinding.isPoweredOn());
		Assert.Contains("[BLE] gotoBluetoothSettings()", Printed());

		// After the close, 0.6 s is enough for the search to start the sensor again.
		Run("Panel_Main OnClickedTopClose", "wait 0.6");
		Assert.False(Active("Popup_ActivateBluetooth"));
		Assert.True(AppControllerBinding.isSensorStart());
	}

	[Fact]
	public void Job09_LosingFocusPausesTheSensorAndClearsTheBatteryAndFocusResumes()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		// Losing focus empties the battery text, stops the sensor and sends status type 7.
		// Regaining focus restarts the sensor with type 5.
		Run("Panel_Main sendBatteryValue 57/2", "Panel_Main OnApplicationFocus false");
		Assert.Equal(string.Empty, Text("Battery_Text"));
		Assert.False(AppControllerBinding.isSensorStart());
		Assert.Contains("[BLE] setReceiveStatusType(7)", Printed());

		Run("Panel_Main OnApplicationFocus true");
		Assert.True(AppControllerBinding.isSensorStart());
		Assert.Contains("[BLE] setReceiveStatusType(5)", Printed());
	}

	[Fact]
	public void Job10_InstructionsStopTheConnectionAndSwipePageToPage()
	{
		Run("wait 3", "Panel_Main OnClickedGoToInstructions");
		Assert.False(AppControllerBinding.isSensorStart());
		Assert.Equal("dot_selected", SpriteOf("Dot_1"));

		// A drag of -500 flips to page 2, which rests at zero offset after 0.5 s.
		Run("drag Scene_Instructions -500", "wait 0.5");
		Assert.Equal("dot_selected", SpriteOf("Dot_2"));
		Assert.Equal("dot_unselected", SpriteOf("Dot_1"));
		Assert.Equal(0f, ((RectTransform)GameObject.Find("Page_2").transform).offsetMin.x);

		// A 50-unit drag back is too short to flip, so page 2 stays selected and page 1 remains
		// 1080 to the left.
		Run("drag Scene_Instructions 50", "wait 0.5");
		Assert.Equal("dot_selected", SpriteOf("Dot_2"));
		Assert.Equal(-1080f, ((RectTransform)GameObject.Find("Page_1").transform).offsetMin.x);

		Run("Panel_Main OnClickedTopClose", "wait 0.6");
		Assert.True(Active("Scene_SearchingScreen"));
		Assert.True(AppControllerBinding.isSensorStart());
	}

	[Fact]
	public void Job11_SettingMenuShowsTheVersionOpensTheUVProtectPageAndCloseResumes()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		Run("Panel_Main OnClickedTopBurger", "wait 0.1");
		Assert.True(Active("Popup_SettingMenu"));
		Assert.Equal("v 1.0.3", Text("Text_Version"));

		// The UV protect entry logs an OpenURL call, and closing the menu afterwards logs the
		// result scene resuming.
		Run("Popup_SettingMenu OnClickedZenlelioUVProtect");
		Assert.Contains("OpenURL http://www.lensmaker.example/pro/uvprotect", Printed());

		Run("Panel_Main OnClickedTopClose");
		Assert.False(Active("Popup_SettingMenu"));
		Assert.Contains("LightTransmission : Resume", Printed());
	}

	[Fact]
	public void Job12_ChosenLanguageChangesTheTextsIsStoredForTheNextStartAndBackReturnsToTheMenu()
	{
		Run(CONNECT);
		Run(MEASURE_30);
		// The language popup opens in English; picking DE relabels both the popup and the result
		// scene's title.
		Run("Panel_Main OnClickedTopBurger", "Popup_SettingMenu OnClickedChooseLanguage", "wait 0.1");
		Assert.Equal("Choose language", Text("Title"));
		Run("Popup_ChooseLanguage OnClickedLanguage DE");
		Assert.Equal("Sprache wählen", Text("Title"));
		Assert.Equal("Lichtdurchlässigkeit", Text("Text_Title"));

		Run("Panel_Main OnClickedTopBack");
		Assert.True(Active("Popup_SettingMenu"));
		Assert.Equal("Einstellungen", Text("Title"));

		// The language is switched to English only in memory and the settings singleton is then
		// dropped. The next getInstance must load the stored DE choice, so "settings" reads in
		// German.
		Language.SwitchLanguage(LanguageCode.EN);
		Singleton_Settings.getInstance.OnDestroy();
		Assert.NotNull(Singleton_Settings.getInstance);
		Assert.Equal("Einstellungen", Language.Get("settings"));
	}
}
