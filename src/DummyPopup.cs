using UnityEngine;

/// <summary>
/// Placeholder popup that only logs. SetValue always returns 0.
/// </summary>
public class DummyPopup : MonoBehaviour, IPopupCommon
{
	/// <summary>
	/// When popup started
	/// </summary>
	public void BeginPopup()
	{
		Debug.Log("Dummy Popup : Begin");
	}
	
	/// <summary>
	/// When popup ended
	/// </summary>
	public void EndPopup()
	{
		Debug.Log("Dummy Popup : End");
	}

	/// <summary>
	/// Set popup value
	/// </summary>
	/// <param name="value">Popup value</param>
	/// <returns>Notification value</returns>
	public int SetValue(string value)
	{
		Debug.Log("Dummy Popup : Set Value - " + value);
		return 0;
	}
}
