using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the app's scenes "Intro" and "Main" as their scene files would: the objects, the app's
/// components and the values set on them. Scenes and popups of Main start inactive.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// One array is shared by LightTransmissionResult and ViewArcGraph, so both read the same five
	/// steps, matching in count the five grade texts and the five grade colours; a change here
	/// changes both.
	/// </summary>
	private static readonly float[] GRADE_STEPS = { 0f, 20f, 40f, 60f, 80f };
	/// <summary>
	/// RED is the first grade colour and the end colour of both blinkers; WHITE is their start
	/// colour.
	/// </summary>
	private static readonly Color RED = new Color(1f, 0f, 0f);
	private static readonly Color WHITE = new Color(1f, 1f, 1f);

	public static void Register()
	{
		// A second registration under the same name replaces the first builder, and loading a name
		// never registered throws.
		SceneManager.RegisterScene("Intro", BuildIntro);
		SceneManager.RegisterScene("Main", BuildMain);
	}

	#region Intro

	private static void BuildIntro()
	{
		GameObject intro = Add("Intro");
		// This is set after AddComponent but before the component wakes, because waking waits
		// until the builder returns, so Awake and OnEnable already see 2.
		intro.AddComponent<ControlIntro>().m_fAutoLoadMain = 2f;
		intro.AddComponent<iOSActivityHidden>();
		Picture(intro, "Intro_Logo", "logo");
	}

	#endregion

	#region Main

	private static void BuildMain()
	{
		GameObject main = Add("Panel_Main");
		ControlMain controlMain = main.AddComponent<ControlMain>();
		Control_Device device = main.AddComponent<Control_Device>();
		// Control_Device gets ControlMain through this field; both sit on Panel_Main.
		device.m_controlMain = controlMain;

		// Top menu
		GameObject top = Add("TopMenu");
		TopMenuUI topMenu = top.AddComponent<TopMenuUI>();
		topMenu.OBJ_ZenlelioLogo = Picture(top, "Logo", "logo").gameObject;
		topMenu.OBJ_BlackCloseButton = Picture(top, "Button_BlackClose", "close_black").gameObject;
		topMenu.OBJ_WhiteCloseButton = Picture(top, "Button_WhiteClose", "close_white").gameObject;
		topMenu.OBJ_BurgerButton = Picture(top, "Button_Burger", "burger").gameObject;
		topMenu.OBJ_BackButton = Picture(top, "Button_Back", "back").gameObject;
		controlMain.UI_TopMenu = topMenu;

		// Battery and connection state
		GameObject batteryObject = Add("Battery");
		Control_Battery battery = batteryObject.AddComponent<Control_Battery>();
		// battery_0 to battery_3 sit at indexes 0 to 3, and the level image starts on battery_0.
		battery.batterySprite = Sprites("battery_0", "battery_1", "battery_2", "battery_3");
		battery.batteryImage = Picture(batteryObject, "Battery_Level", "battery_0");
		battery.batteryText = Label(batteryObject, "Battery_Text", null);
		// Connected is index 0 and disconnected is index 1; the state image starts on the
		// disconnected sprite.
		battery.bleConnectstateSprite = Sprites("ble_connected", "ble_disconnected");
		battery.bleConnectStateImage = Picture(batteryObject, "BLE_State", "ble_disconnected");
		device.m_controlBattery = battery;

		// Searching screen
		GameObject searching = Add("Scene_SearchingScreen", null, false);
		SearchingRaderRotator rader = searching.AddComponent<SearchingRaderRotator>();
		// There are four circles, named Circle_1 to Circle_4 as i runs from 0 to 3.
		rader.OBJ_SearchingCircle = new GameObject[4];
		for (int i = 0; i < rader.OBJ_SearchingCircle.Length; i++)
		{
			rader.OBJ_SearchingCircle[i] = Picture(searching, "Circle_" + (i + 1), "circle").gameObject;
		}
		rader.OBJ_SearchingRader = Picture(searching, "Radar", "radar").gameObject;
		Label(searching, "Text_Searching", "searching");
		GameObject hint = Add("TextMesh_Hint", searching);
		// The hint uses a TextMesh with its own localiser instead of Label, which pairs a Text
		// with UGUILocalizeM2H.
		hint.AddComponent<TextMesh>();
		hint.AddComponent<LocalizedTextMesh>().keyValue = "searching_hint";
		Label(searching, "Button_Instructions", "instructions");
		controlMain.OBJ_SearchingScreen = searching;

		// Instructions: pages one screen wide, side by side
		GameObject instructions = Add("Scene_Instructions", null, false);
		InstructionsUI instructionsUI = instructions.AddComponent<InstructionsUI>();
		// Pages and dots are parallel arrays: index i holds Page_(i+1) and Dot_(i+1).
		instructionsUI.RT_Pages = new RectTransform[3];
		instructionsUI.IMG_PageDot = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			Image page = Picture(instructions, "Page_" + (i + 1), "instructions_" + (i + 1), 1080f);
			Label(page.gameObject, "Text_Page_" + (i + 1), "instructions_" + (i + 1));
			instructionsUI.RT_Pages[i] = (RectTransform)page.transform;
			// Every dot starts with the unselected sprite.
			instructionsUI.IMG_PageDot[i] = Picture(instructions, "Dot_" + (i + 1), "dot_unselected");
		}
		// These are new Sprite objects, separate from the ones on the dots even where the names
		// match.
		instructionsUI.SPRITE_SelectedDot = new Sprite("dot_selected");
		instructionsUI.SPRITE_UnselectedDot = new Sprite("dot_unselected");
		controlMain.OBJ_Instructions = instructions;

		BuildLightTransmission(controlMain);

		// Popups
		GameObject connected = Popup("Popup_DeviceConnected", "device_connected");
		DeviceConnectedShowingCheck check = connected.AddComponent<DeviceConnectedShowingCheck>();
		Picture(connected, "Check", "check");
		// The panel is 600 wide. Its rect width is size.x + offsetMax.x − offsetMin.x, so with
		// offsetMin.x 150 and offsetMax.x 0 it is 450, which Program's show prints as "at 150, 450
		// wide".
		check.RT_HidePanel = (RectTransform)Picture(connected, "HidePanel", "cover", 600f).transform;
		check.TXT_Initializing = Label(connected, "Text_Initializing", null);
		controlMain.OBJ_PopupDeviceConnected = connected;

		GameObject disconnected = Popup("Popup_DeviceDisconnected", "device_disconnected");
		DeviceDisconnectedShowingCross cross = disconnected.AddComponent<DeviceDisconnectedShowingCross>();
		Picture(disconnected, "Cross", "cross");
		cross.RT_HidePanels = new RectTransform[]
		{
			(RectTransform)Picture(disconnected, "HidePanel_1", "cover", 600f).transform,
			(RectTransform)Picture(disconnected, "HidePanel_2", "cover", 600f).transform,
		};
		controlMain.OBJ_PopupDeviceDisconnected = disconnected;

		// These two popups carry DummyPopup and only a title.
		controlMain.OBJ_PopupChargeDevie = Popup("Popup_ChargeDevice", "charge_device");
		controlMain.OBJ_PopupChargeDevie.AddComponent<DummyPopup>();
		controlMain.OBJ_PopupTurnOnLPSD = Popup("Popup_TurnOnLPSD", "turn_on_device");
		controlMain.OBJ_PopupTurnOnLPSD.AddComponent<DummyPopup>();

		GameObject bluetooth = Popup("Popup_ActivateBluetooth", "activate_bluetooth");
		bluetooth.AddComponent<DummyPopup>();
		// These Button_ objects carry only a Text and a localiser, with no Button component.
		Label(bluetooth, "Button_TurnOnBluetooth", "turn_on_bluetooth");
		Label(bluetooth, "Button_BluetoothSettings", "bluetooth_settings");
		controlMain.OBJ_PopupActivateBluetooth = bluetooth;

		GameObject menu = Popup("Popup_SettingMenu", "settings");
		menu.AddComponent<SettingMenuUI>();
		Label(menu, "Button_ChooseLanguage", "choose_language");
		Label(menu, "Button_UVProtect", "uv_protect");
		Text version = Label(menu, "Text_Version", null);
		// ShowVersion sits on the same object as the text it is given.
		version.gameObject.AddComponent<ShowVersion>().TXT_Version = version;
		controlMain.OBJ_PopupSettingMenu = menu;

		GameObject language = Popup("Popup_ChooseLanguage", "choose_language");
		language.AddComponent<ChooseLanguageUI>();
		// With no key there is no localiser, so the language names stay as written here in every
		// language.
		Label(language, "Button_EN", null).text = "English";
		Label(language, "Button_DE", null).text = "Deutsch";
		controlMain.OBJ_PopupChooseLanguage = language;
	}

	/// <summary>
	/// The result screen: ring graph of four arcs (the value and three stored ones), grade and
	/// buttons. The percentage text and the graph blink at or below 20 %.
	/// </summary>
	private static void BuildLightTransmission(ControlMain controlMain)
	{
		GameObject screen = Add("Scene_LightTransmission", null, false);
		LightTransmissionResult result = screen.AddComponent<LightTransmissionResult>();
		result.m_fUvMaxValue = 100f;
		result.m_fBlinkingValue = 20f;
		result.m_fGradeSteps = GRADE_STEPS;
		// There are five grade texts, one per grade step, and two texts for the lock button.
		result.m_strGradeTextID = new[] { "Very low", "Low", "Medium", "High", "Very high" };
		result.m_strButtonTextID = new[] { "Lock", "Unlock" };
		Label(screen, "Text_Title", "light_transmission");

		GameObject graphObject = Add("Graph", screen);
		ViewArcGraph graph = graphObject.AddComponent<ViewArcGraph>();
		graph.m_fGradeSteps = GRADE_STEPS;
		// The five colours run from red to green, one per grade step.
		graph.m_gradeColors = new[] { RED, new Color(1f, 0.5f, 0f), new Color(1f, 1f, 0f), new Color(0.5f, 1f, 0f), new Color(0f, 1f, 0f) };
		graph.m_s2dArcGraph = new Shaper2D[4];
		for (int i = 0; i < graph.m_s2dArcGraph.Length; i++)
		{
			// The arcs start inactive, and Program's show lists each one only once it is active; a
			// Shaper2D starts with arcDegrees 360.
			graph.m_s2dArcGraph[i] = Add("Arc_" + (i + 1), graphObject, false).AddComponent<Shaper2D>();
		}
		graph.m_txtViewValue = Label(graphObject, "Text_Value", null);
		result.m_arcGraph = graph;

		result.m_valueColorBlinking = screen.AddComponent<TextColorBlinking>();
		// The value text lives on the graph object, and the text blinker changes that same Text.
		result.m_valueColorBlinking.TXT_TargetText = graph.m_txtViewValue;
		result.m_valueColorBlinking.COLOR_StartColor = WHITE;
		result.m_valueColorBlinking.COLOR_EndColor = RED;
		result.m_graphColorBlinking = screen.AddComponent<ShaderColorBlinking>();
		// The Renderer is added to the graph object itself and handed to the shader blinker
		// directly.
		result.m_graphColorBlinking.m_targetRenderer = graphObject.AddComponent<Renderer>();
		result.m_graphColorBlinking.COLOR_StartColor = WHITE;
		result.m_graphColorBlinking.COLOR_EndColor = RED;

		result.m_objUVProtectionResultTitle = Label(screen, "Text_ResultTitle", "protection_result").gameObject;
		result.m_txtUVProtectionResult = Label(screen, "Text_Grade", null);
		result.m_btnLockUnlockButton = Add("Button_LockUnlock", screen).AddComponent<Button>();
		// The lock text has no key, unlike the reset text below.
		result.m_txtLockUnlockButton = Label(result.m_btnLockUnlockButton.gameObject, "Text_LockUnlock", null);
		result.m_btnResetButton = Add("Button_Reset", screen).AddComponent<Button>();
		result.m_txtResetText = Label(result.m_btnResetButton.gameObject, "Text_Reset", "reset");

		controlMain.OBJ_LightTransmission = screen;
		controlMain.m_controlLightTransmission = result;
	}

	#endregion

	#region Helpers

	/// <summary>
	/// The parent is set before SetActive. With bActive true, SetActive returns at once because
	/// objects start active. With false, only this object is deactivated, and children added later
	/// are inactive in the hierarchy until it is activated.
	/// </summary>
	private static GameObject Add(string name, GameObject parent = null, bool bActive = true)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
		}
		go.SetActive(bActive);
		return go;
	}

	/// <summary>
	/// A text; with a key it is localised.
	/// </summary>
	private static Text Label(GameObject parent, string name, string key)
	{
		GameObject go = Add(name, parent);
		Text text = go.AddComponent<Text>();
		// A null key leaves the text empty and unlocalised.
		if (key != null)
		{
			go.AddComponent<UGUILocalizeM2H>().key = key;
		}
		return text;
	}

	/// <summary>
	/// An image with a placeholder sprite; a width makes it a panel of that size.
	/// </summary>
	private static Image Picture(GameObject parent, string name, string sprite, float fWidth = 0f)
	{
		Image image = Add(name, parent).AddComponent<Image>();
		// Each call makes its own Sprite named after the argument. The size is then fWidth by 0,
		// so the default 0 leaves size.x at 0, and Program's show prints no position or width for
		// the image.
		image.sprite = new Sprite(sprite);
		((RectTransform)image.transform).size = new Vector2(fWidth, 0f);
		return image;
	}

	private static Sprite[] Sprites(params string[] names)
	{
		// One new Sprite is made per name, in argument order.
		return System.Array.ConvertAll(names, n => new Sprite(n));
	}

	private static GameObject Popup(string name, string titleKey)
	{
		// A popup is a root object built inactive; its title is active itself but stays inactive
		// in the hierarchy until the popup is activated.
		GameObject popup = Add(name, null, false);
		Label(popup, "Title", titleKey);
		return popup;
	}

	#endregion
}
