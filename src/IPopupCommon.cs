/// <summary>
/// A popup that ControlMain shows over the current scene, one at a time.
/// </summary>
public interface IPopupCommon
{
	/// <summary>
	/// When popup started
	/// </summary>
	void BeginPopup();

	/// <summary>
	/// When popup ended
	/// </summary>
	void EndPopup();

	/// <summary>
	/// Set popup value
	/// </summary>
	/// <param name="value">Popup value</param>
	/// <returns>Notification value</returns>
	int SetValue(string value);
}
