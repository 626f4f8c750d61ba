/// <summary>
/// Singleton control
/// </summary>
public class Singleton_Settings
{
	/// <summary>
	/// Built on the first read of getInstance; after OnDestroy clears it, the next read builds a
	/// new instance and runs the language setup again.
	/// </summary>
	private static volatile Singleton_Settings instance;
	private const string version = "v 1.0.3";		/// App version
	protected ControlMain m_uiControlMain = null;	/// UI control
	protected Control_Device m_bleControlDevice = null;	/// BLE control

	// Run time only
	public Singleton_Settings()
	{
		// Language init
		string strDefaultLanguage = UnityEngine.PlayerPrefs.GetString("LANGUAGECODE", "EN");
		// Enum.Parse throws if the saved LANGUAGECODE text names no LanguageCode member; "EN" is
		// used only when the key was never saved.
		LanguageCode defaultCode = (LanguageCode) System.Enum.Parse(typeof(LanguageCode), strDefaultLanguage);
		Language.SwitchLanguage(defaultCode);
	}

	#region Singleton

	public static Singleton_Settings getInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new Singleton_Settings();
			}

			return instance;
		}
	}

	/// <summary>
	/// The class is not a MonoBehaviour, so this runs only when some code calls it.
	/// </summary>
	public void OnDestroy()
	{
		instance = null;
	}

	#endregion

	#region Variables - version

	// Variables - version
	public string _version
	{
		get
		{
			return version;
		}
	}

	#endregion

	#region Variables - UI control

	// HiJack UI Control
	public void SetControlMain(ControlMain ctrMain)
	{
		// ControlMain passes itself here in its Awake; before that, _controlMain returns null.
		m_uiControlMain = ctrMain;
	}
	public ControlMain _controlMain
	{
		get
		{
			return m_uiControlMain;
		}
	}

	#endregion

	#region Variables - BLE Control
	
	// HiJack Device Control
	public void SetControlDevice(Control_Device ctrDevice)
	{
		m_bleControlDevice = ctrDevice;
	}
	public Control_Device _controlDevice
	{
		get
		{
			return m_bleControlDevice;
		}
	}

	#endregion
}
